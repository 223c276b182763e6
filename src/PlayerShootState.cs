/*
 * Fires the equipped weapon from animation triggers and decides what follows the shot. Entry
 * resets the attack cooldown, clears attack_buffer and plays the shoot blend. The ShootEnemy
 * trigger spends a round, shakes the camera, and hands each enemy along the line of fire to
 * PlayerShoot, which applies range, line-of-sight and weapon damage rules. The CanMove trigger
 * unlocks leaving for move, idle or reload, while a newly buffered attack can restart the state.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;


public class PlayerShootState : PlayerState
{
    /// <summary>
    /// Set by the CanMove trigger and cleared on entry and exit. Leaving after aim is released, and
    /// reloading, both wait for it.
    /// </summary>
    bool player_can_move;
    InventoryManager inventory_manager;

    public PlayerShootState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
        player_can_move = false;
        inventory_manager = null;
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.CanMove)
        {
            player_can_move = true;
        }

        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.sound_effect)
        {
            if (player.audio_source != null && player.audio_bank != null)
            {
                // Every sound-effect trigger in this state plays the shotgun pump clip, whatever
                // weapon is equipped.
                player.audio_source.clip = player.audio_bank.shotgun_pump;
                player.audio_source.Play();
            }
        }

        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.ShootEnemy)
        {
            // enter only on first call
            float time_frame  = 0.05f;

            // The coroutine reference works as a guard. While it is set, a repeated ShootEnemy
            // trigger returns before firing or playing a sound, so one shot goes off per window;
            // 0.05 is passed as the window.
            if (player.damage_target_coroutine == null)
            {
                player.damage_target_coroutine = player.StartCoroutine(player.PreventTargetDamageCollision(time_frame));

                // inflict the damage!!!
                ShootEnemy();
            }
            else
            {
                return;
            }
            

            // play sfx after frame one only one time, so put it after the function that is called
            if (player.audio_source != null && player.audio_bank != null)
        {
            // Cleared first so that a weapon other than handgun, shotgun or magnum leaves no clip
            // and plays nothing.
            player.audio_source.clip = null;
       
            if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
            {
                player.audio_source.clip = player.audio_bank.handgun_fire_sfx;
            }

            else if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
            {
                player.audio_source.clip = player.audio_bank.shotgun_fire_sfx;
            }

            else if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.magnum])
            {
                player.audio_source.clip = player.audio_bank.magnum_fire_sfx;
            }

            // only play the sfx if there is something to play
            if (player.audio_source.clip != null)
            {
                player.audio_source.Play();
            }
        }

        }
        
    }

    public override void EnterState()
    {
        // Looked up on every entry among the Meta object's children. The reload check tests it for
        // null.
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponentInChildren<InventoryManager>();
        player_can_move = false;

        // reset buffer and alarm for attacks
        player.ResetAttackAlarmCooldown();
        // With the buffer cleared, the state can only restart itself once attack_buffer is set
        // again after entry.
        player.attack_buffer = false;

        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player shoot blend");
            var state_normalized_start_time = 0.0f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
        }

    }

    public override void ExitState()
    {
        player_can_move = false;
    }

    public override void FrameUpdate()
    {
        // Keeps player.angle tracking the target during the shot.
        player.angle = SharedPlayerFunc.TargetLock
        (player.transform,
         player.current_target,
         player.target_rotation,
         player.angle,
         player.data.turn_speed);

        var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        var reload_input = player.read_input ? player.input.CharacterControls.Reload.ReadValue<float>() : 0;
        
        // With aim released, the stick decides between move and idle. Neither happens before
        // CanMove, so until then the player stays in the shot.
        if (aim_input == 0)
        {
            if (player.js_left_input != Vector2.zero)
            {
                if (player_can_move)
                {
                    player_state_machine.ChangeState(player.move_state);
                }
            }
            
            else
            {
                if (player_can_move)
                {
                    player_state_machine.ChangeState(player.idle_state);
                }
            }
        }

        else if (reload_input == 0)
        {
            if (player.can_attack && player.attack_buffer)
             {
                // Changing to the same state runs ExitState and then EnterState, which replays the
                // shoot clip and clears the buffer again.
                player.state_machine.ChangeState(player.shoot_state);
            }
        }
        
        else if (player_can_move && (Inventory.equipped.clip < Inventory.equipped.clip_size && inventory_manager != null && inventory_manager.GetAmmoCount(Inventory.equipped.corresponding_ammo) > 0))
        {
            // Reload from a shot waits for CanMove, a clip below its size, and at least one spare
            // round of the matching ammo.
            player.state_machine.ChangeState(player.reload_state);
        }
    }

    public override void PhysicsUpdate()
    {
        base.PhysicsUpdate();
    }

    /// <summary>
    /// Spends one round and shakes the camera. It then kicks back a downed target, casts from the
    /// player to the current target, and passes the enemies hit to PlayerShoot, up to the weapon's
    /// pierce count.
    /// </summary>
    void ShootEnemy()
    {
        // remove from clip, only way to shoot multiple rounds is to have greater than 1 left in clip
        Inventory.equipped.clip -= 1;

        // The shake lasts 0.35 seconds for an item named "handgun" and 0.55 for anything else.
        float duration = Inventory.equipped.name == "handgun" ? 0.35f : 0.55f;

        CinemachineShake camera_shake = Camera.main.GetComponent<CinemachineShake>();

        if (camera_shake != null)
        {
            camera_shake.ShakeCamera(0.1f, duration);
        }

        // Without a target the shot ends here, but the round and the shake have already happened.
        if (player == null || player.current_target == null)
        {
            return;
        }

        // knock back a grounded target when aiming down at it, or one that is in its knockdown state
        ZombieManager current_target_manager = player.current_target.GetComponent<ZombieManager>();
        if (current_target_manager != null)
        {
            // Plays the kickback on animator layer 1 at full weight in two cases: when aiming down
            // at a zombie in the grounded face-up death clip, or at any aim when the zombie is in
            // its knockdown state.
            if ((player.AimDirection() == 1.0f && current_target_manager.animator_object.GetCurrentAnimatorStateInfo(0).IsName("grounded death face up")) || current_target_manager.state_machine.current_state == current_target_manager.knockdown_state)
            {
                current_target_manager.animator_object.SetLayerWeight(1, 1f);
                int state_hash_id = Animator.StringToHash("hard torso kickback");
                current_target_manager.animator_object.CrossFadeInFixedTime(state_hash_id, 0.0f, 1);
            }
        }

        // because of random crit aftermath runtime calculation, need to create a seperate variable to change
        GameObject successful_cast_target = player.current_target;


        // Reused through the loop to hold each hit's ZombieManager.
        ZombieManager target_obb = null;
        // A local copy, so counting down does not change the equipped item's pierce number.
        int pierce_count = Inventory.equipped.pierce_through_number;

        // Casts from the player toward the current target against the EnemyLayer mask; the hits
        // are walked in the order returned.
        RaycastHit[] ordered_hit_list = SharedObjectFunc.CheckRaycastObstaclesByMaskListOrdered
        (player.transform,
        successful_cast_target.transform,
        "EnemyLayer");

        if (ordered_hit_list.Length != 0)
        {
            foreach (var successful_cast in ordered_hit_list)
            {
                if (successful_cast.collider != null)
                {
                    // cache to reduce calculation, we do not want to all of the get comps
                    target_obb = successful_cast.collider.GetComponentInParent<ZombieManager>();

                    // A basilisk takes the shot and stops it.
                    BasiliskManager basilisk_obb = successful_cast.collider.GetComponentInParent<BasiliskManager>();
                    // Only taken when the hit has no ZombieManager: the basilisk takes the shot
                    // and the loop stops without using pierce.
                    if (target_obb == null && basilisk_obb != null)
                    {
                        PlayerShoot(basilisk_obb.gameObject);
                        break;
                    }

                    // Dead zombies are passed over without using up pierce, and so are grounded
                    // ones unless the player aims down.
                    if  (target_obb != null && target_obb.current_health > 0)
                    {
                        if (!target_obb.grounded || (target_obb.grounded && player.AimDirection() == 1.0f))
                        {
                            successful_cast_target = target_obb.gameObject;

                            PlayerShoot(successful_cast_target);
                            

                        
                            // revise pierce count
                            if (player.AimDirection() == 0.5f)
                            {
                                // Level aim (0.5) spends one pierce per hit. With a pierce number
                                // of 2 on a piercing weapon, the first hit leaves 1 and the loop
                                // goes on; the second leaves 0 and the loop stops.
                                pierce_count -= 1;
                            }
                            else
                            {
                                // set the count to zero so that only the first target is inflicted the damage, because the firearm doesn't have penetration power
                                pierce_count = 0;
                            }
                        
                          

                            // A non-piercing weapon stops after the first zombie handed to
                            // PlayerShoot. A piercing one stops once the count reaches zero.
                            if (!Inventory.equipped.piercing || pierce_count <= 0)
                            {
                                break;
                            }
                            
                        }
                    }
                }
            }
        }     
    }

    /// <summary>
    /// Applies one hit to a zombie or basilisk when the aim range allows it, the target is alive,
    /// and no solid geometry lies between it and the player. Handgun hits also count down toward a
    /// random crit.
    /// </summary>
    void PlayerShoot(GameObject target)
    {


        if (player == null)
        {
            return;
        }

        // there are multiple conditionals to check for whether or not the player can shoot at the target enemy
        bool can_shoot_target = true;

        float aim_direction = player.AimDirection();

        // grounded enemies can be shot when aiming down no matter the distance

        // sky aiming
        if (aim_direction == 0f)
        {
            // Aiming up (0) limits the shot to max_aim_up_distance. Level aim (0.5), or any value
            // other than 0 and 1, sets no distance limit.
            can_shoot_target = Vector3.Distance(player.transform.position, target.transform.position) <= player.data.max_aim_up_distance ? true : false;
        }
        else if (aim_direction == 1f)
        {
            ZombieManager target_mananger = target.GetComponent<ZombieManager>();
            
            bool is_target_grounded_type = target_mananger != null ? target_mananger.grounded : false;

            // The ternary covers the whole or-expression. When aiming down, a grounded zombie can
            // be hit at any distance, and other targets only within max_aim_down_distance.
            can_shoot_target = Vector3.Distance(player.transform.position, target.transform.position) <= player.data.max_aim_down_distance || is_target_grounded_type ? true : false;
        }


        if (!can_shoot_target)
        {
            return;
        }

        ZombieManager current_target_manager = target.GetComponent<ZombieManager>();
        BasiliskManager current_target_manager_f = target.GetComponent<BasiliskManager>();
        float target_health = 0.0f;

        if (current_target_manager != null)
        {
            target_health = current_target_manager.current_health;
        }

        else if (current_target_manager_f != null)
        {
            target_health = current_target_manager_f.current_health;
        }

        else
        {
            // A target with neither manager component takes no hit.
            return;
        }
        

        if (target != null && target_health > 0)
        {
            var obb_hitbox_struct = SharedObjectFunc.CheckRaycastObstaclesByMask
            (player.transform,
             target.transform,
             "SolidGeometry");

            // if the raycast hits no solid geometry between the player and the target, the target is harmed
            if (obb_hitbox_struct.collider == null)
            {
                // calculate damage
                var damage = Inventory.equipped.damage;

                // weapon specific downgrade calculations:
                if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
                {
                    float damage_range = Vector3.Distance(player.transform.position, target.transform.position);
                    // Shotgun damage falls off with distance. The divisor is the distance clamped
                    // between max_damage_distance and 20, so anything closer than
                    // max_damage_distance keeps full damage. For example, with max 5, distance 10
                    // and damage 40: 5 / 10 = 0.5 gives 20.
                    float damage_div = player.data.max_damage_distance / Mathf.Clamp(damage_range, player.data.max_damage_distance, 20f);

                    float min_non_dropoff_distance = 2.5f;

                    damage = (int)Mathf.Floor(damage * damage_div);
                    // From 2.5 units on, the shot keeps only 60% after the distance factor. So the
                    // example's 20 becomes floor(12.0) = 12.
                    damage = (damage_range >= min_non_dropoff_distance ) ? (int)Mathf.Floor(damage * 0.6f) : damage;
                }

                if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
                {
                    // Counted whenever geometry does not block the shot, even if the kneel check
                    // below skips the damage.
                    player.crit_countdown -= 1;
                }
            

                // check for target parental object with necessary target component
                if (current_target_manager != null)
                {   

                    // do not crit enemy if there is no headshot inbetween knockdown attack and torso hit
                    if (!current_target_manager.stun_state.kneel_down || aim_direction != 0)
                    {
                        // Damage is skipped only when the zombie's stun state has kneel_down set
                        // and the player aims up (0). The weapon name is passed along with the
                        // amount.
                        current_target_manager.Damage(damage, Inventory.equipped.name);
                    }
                }
                else if (current_target_manager_f != null)
                {
                    current_target_manager_f.Damage(damage, Inventory.equipped.name);
                }
        
                if (player.crit_countdown <= 0)
                {  
                    player.can_random_crit = true;
                    // At zero or below, a crit is armed and a new countdown is drawn. The draw is
                    // a float between the data's lower and upper range, rounded; for example, 4.6
                    // becomes 5.
                    player.crit_countdown = (int)Mathf.Round(UnityEngine.Random.Range(player.data.crit_shot_lower_range, player.data.crit_shot_upper_range));
                }
            }
        }
    }
}
