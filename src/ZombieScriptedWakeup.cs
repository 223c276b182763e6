using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wakes the assigned zombie after a delay, the first time the player enters the trigger.
/// </summary>
public class ZombieScriptedWakeup : MonoBehaviour
{
    public ZombieManager zombie;       // The zombie to wake up
    public float wakeup_timer;   // Time to wait before waking up the zombie
    private bool is_active = true;
    /// <summary>
    /// Only moves the zombie to get-up if it is still in its sleep state when the wait ends, so an
    /// earlier wake-up is left alone.
    /// </summary>
    private IEnumerator WakeUp(float timer, ZombieManager zombie)
    {
        // Wait for the specified duration
        yield return new WaitForSeconds(timer);

        // Check if the zombie is still asleep
        if (zombie.state_machine.current_state == zombie.sleep_state)
        {
            zombie.state_machine.ChangeState(zombie.get_up_state);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (is_active && other.CompareTag("Player") && zombie != null)
        {
            // Start the WakeUp coroutine when the player enters the trigger
            StartCoroutine(WakeUp(wakeup_timer, zombie));
            // Only the player spends the trigger, so it fires at most once.
            is_active = false;
        }
    }
}
