/*
 * Keeps the zombie idle until one of its configured wake-up conditions sends it to the seek state.
 * The constructor turns the zombie's primary and secondary behavior settings into four flags, and
 * FrameUpdate tests each enabled one every frame. The conditions are the player inside the alert
 * area, a clear line of sight within a forward cone, being on screen once in_view_active is set,
 * or waking at once. EnterState finds the player, starts the idle clip and turns on the bump
 * trigger, which ExitState turns off.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieIdleState : ZombieState
{
    private PlayerManager player;
    private AlertAreaTrigger alert_area_trigger;
    private bool stationary;
    private bool in_sight;
    private bool in_view_alert;
    private bool constant_alert;

    public ZombieIdleState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
        alert_area_trigger = zombie.GetComponentInChildren<AlertAreaTrigger>();
        // A behavior counts if either the primary or the secondary setting names it, so a zombie
        // can combine two behaviors.
        stationary = zombie.primary_behavior == ZombieManager.behavior.stationary || zombie.secondary_behavior == ZombieManager.behavior.stationary;
        in_sight = zombie.primary_behavior == ZombieManager.behavior.in_sight || zombie.secondary_behavior == ZombieManager.behavior.in_sight;
        in_view_alert = zombie.primary_behavior == ZombieManager.behavior.in_view_alert || zombie.secondary_behavior == ZombieManager.behavior.in_view_alert;
        constant_alert = zombie.primary_behavior == ZombieManager.behavior.constant_alert || zombie.secondary_behavior == ZombieManager.behavior.constant_alert;
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        base.AnimationTriggerEvent(trigger_type);
    }

    public override void EnterState()
    {
        GameObject player_object = GameObject.FindGameObjectWithTag("Player");
        player = player_object.GetComponent<PlayerManager>();

        // play idle anim
        int idle_hash = UnityEngine.Animator.StringToHash("zombie idle");
        float transition_time = 0.1f;

        zombie.animator_object.CrossFadeInFixedTime(idle_hash, transition_time, 0, 0f, 0f);

        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(true);
    }

    public override void ExitState()
    {
        zombie.GetComponentInChildren<ZombieBumpTrigger>().ToggleCollider(false);
    }

    public override void FrameUpdate()
    {
        // player stays null until EnterState has run, so updates before the first entry do
        // nothing.
        if (player == null)
        {
            return;
        }

        Vector3 viewPos = Camera.main.WorldToViewportPoint(zombie.transform.position);
        bool zombie_in_player_view = false;

        // Viewport x and y between 0 and 1 with a positive z mean the zombie projects inside the
        // main camera's screen and in front of it.
        if (viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1 && viewPos.z > 0) //zombie is inside player fov
        {
            zombie_in_player_view = true;
        }

        // Zombies without in_view_alert skip the on-screen requirement for the first two checks.
        bool in_view_alert_check = in_view_alert ? zombie_in_player_view : true;

        if (stationary && in_view_alert_check && alert_area_trigger.player_in_range)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }

        if (in_sight && in_view_alert_check)
        {
            // Example: a zombie facing 350 degrees with the player at 20 degrees gives a
            // difference of 30, inside the 70-degree limit.
            Quaternion target_angle = SharedObjectFunc.GetRotationToTarget(zombie.transform, player.transform);
            
            // Compares the shortest angle between the euler y values, across the 0 and 360 wrap.
            if (Mathf.Abs(Mathf.DeltaAngle(zombie.transform.rotation.eulerAngles.y, target_angle.eulerAngles.y)) < 70)
            {
                // Any collider hit on the SolidGeometry mask between zombie and player blocks the
                // wake-up.
                RaycastHit raycast_hit = SharedObjectFunc.CheckRaycastObstaclesByMask(zombie.transform, player.transform, "SolidGeometry");

                if (raycast_hit.collider == null)
                {
                    zombie.state_machine.ChangeState(zombie.seek_state);
                }
            }
        }

        if (in_view_alert && zombie.in_view_active) // after player fires, if they're visible it can hear them anyway
        {
            if(zombie_in_player_view)
            {
                RaycastHit raycast_hit = SharedObjectFunc.CheckRaycastObstaclesByMask(zombie.transform, player.transform, "SolidGeometry");

                if (raycast_hit.collider == null)
                {
                    zombie.state_machine.ChangeState(zombie.seek_state);
                }
            }
        }

        if (constant_alert)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }
    }
}
