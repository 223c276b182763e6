/*
 * Locks the zombie onto the player for a grab. On entry it stops the agent, places the zombie half
 * a unit from the player on the flat line between them, and turns the player to face it. The rest
 * is driven by animation events: Bite switches to the bite clip, SoundEffect plays the bite sound,
 * and SeekTransition returns to seeking.
 */
using UnityEngine;

public class ZombieGrabState : ZombieState
{
    PlayerManager player;
    /// <summary>
    /// Flat unit direction from zombie to player, fixed at entry.
    /// </summary>
    Vector3 player_lock_dir;

    public ZombieGrabState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SeekTransition)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.Bite)
        {
            int bite_hash = UnityEngine.Animator.StringToHash("zombie bite");
            float transition_time = 0.1f;
            zombie.animator_object.CrossFadeInFixedTime(bite_hash, transition_time, 0, 0f, 0f);
        }

        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SoundEffect)
        {
            EnemyAudioBank audio_bank_object = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<EnemyAudioBank>();
            zombie.audio_source.clip = audio_bank_object.bite;
            zombie.audio_source.Play();
        }
    }

    public override void EnterState()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();

        int grab_hash = UnityEngine.Animator.StringToHash("zombie grab");
        float transition_time = 0.1f;

        // Layer 0 with zero offsets starts the grab clip from its beginning.
        zombie.animator_object.CrossFadeInFixedTime(grab_hash, transition_time, 0, 0f, 0f);

        // set agent speed to 0
        UnityEngine.AI.NavMeshAgent nav_mesh_agent = zombie.GetComponent<UnityEngine.AI.NavMeshAgent>();
        nav_mesh_agent.speed = 0;

        // find direction between zombie and player
        Vector3 lock_dir = player.transform.position - zombie.transform.position;
        // Only x and z are normalised and y is dropped, so the direction stays flat. If both
        // positions share x and z, mag is 0 and the division gives NaN.
        lock_dir.y = 0;
        float x2 = lock_dir.x * lock_dir.x;
        float z2 = lock_dir.z * lock_dir.z;
        float mag = x2 + z2;
        lock_dir.x = lock_dir.x / Mathf.Sqrt(mag);
        lock_dir.z = lock_dir.z / Mathf.Sqrt(mag);

        player_lock_dir = lock_dir;
        // Example: a player at (3, 0, 4) and a zombie at the origin give lock_dir (0.6, 0, 0.8),
        // so the zombie moves to (2.7, 0, 3.6). Its height becomes the player's height because
        // lock_dir.y is 0.
        zombie.transform.position = player.transform.position - player_lock_dir * 0.5f;

        Quaternion rotation_to_zombie = SharedObjectFunc.GetRotationToTarget(player.transform, zombie.transform);
        player.transform.rotation = rotation_to_zombie;
    }

    public override void ExitState()
    {
    }

    public override void FrameUpdate()
    {
        
    }
}
