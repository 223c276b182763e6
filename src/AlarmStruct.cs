/*
 * Counts a time value down toward zero by one frame's Time.deltaTime per Run call, and keeps the
 * start value that Reset restores and the percentage checks divide by. Being a struct, it is
 * copied on assignment, so Run and the setters change only the copy they are called on.
 */
using UnityEngine;

public struct AlarmStruct
{
    public float time_remaining;
    public float default_start_time;

    public AlarmStruct(float time)
	{
		time_remaining = time;
        default_start_time = time;
	}

    public bool InProcess()
    {
		return time_remaining > 0;
    }

    public bool IsFinished()
    {
		// Run's last step can leave time_remaining below zero, and that counts as finished too.
		return time_remaining <= 0;
    }

    public bool ContainsTime()
    {
        return time_remaining > 0;
    }

    public float GetTimeInSeconds()
    {
        return time_remaining;
    }

	public bool CheckAbovePercentage(float percentage)
    {
        // Gives the percent of the start time still left. For example, 3 seconds left of 12 gives
        // 25, so CheckAbovePercentage(20) is true.
        return (time_remaining / default_start_time * 100) > percentage;
    }
	
    public bool CheckBelowPercentage(float percentage)
    {
        return (time_remaining / default_start_time * 100) < percentage;
    }

	public void SetInSeconds(float sec)
    {
		time_remaining = sec;
    }
    
    public void UpdateDefaultTime(float new_default_start_time)
    {
		default_start_time = new_default_start_time;
    }

    public void UpdateAndReset(float new_default_start_time)
    {
		default_start_time = new_default_start_time;
        time_remaining = 0;
    }

	public void Reset()
    {
        time_remaining = default_start_time;
    }

    public void Run()
    {
        if (time_remaining > 0)
		    time_remaining -= Time.deltaTime;
    }

    public void Cancel()
    {
        time_remaining = 0;
    }
    

    public float DefaultTime()
    {
        return default_start_time;
    }
}
