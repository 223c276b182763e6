/*
 * Plays the reload blend and calls ReloadWeapon on entry. After the CanAction trigger, it lets the
 * player leave for idle, shoot or another reload. Handgun reloads play two different sounds from
 * animation triggers. The animator runs faster while adrenaline is above zero, and can_action and
 * the sound flag are reset on each entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerReloadState : PlayerState
{
    bool can_action;
    bool start_reload_sfx;
    InventoryManager inventory_manager;

    public PlayerReloadState(PlayerManager player, PlayerStateMachine player_state_machine) : base(player, player_state_machine)
    {
        can_action = false;
        start_reload_sfx = false;
        // Found once, when the state is built, from the object tagged Meta. EnterState and the
        // reload check below both use it.
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();
    }

    public override void AnimationTriggerEvent(MeshAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.CanAction)
        {
            can_action = true;
        }

        if (trigger_type == MeshAnimationTriggerEvent.AnimationTriggerType.sound_effect)
        {
            if (player.audio_source != null && player.audio_bank != null)
            {
                if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
                {
                    // The first sound trigger after entry plays the clip sound and sets the flag;
                    // every later one plays the input sound. So triggers 1, 2 and 3 give clip,
                    // input, input.
                    player.audio_source.clip = start_reload_sfx ? player.audio_bank.handgun_reload_input_sfx : player.audio_bank.handgun_reload_clip_sfx;
                    player.audio_source.Play();
                    start_reload_sfx = true;
                }
            }
        }
    }

    public override void EnterState()
    {
        can_action = false;
        start_reload_sfx = false;

        if (player.animator_object != null)
        {
            int state_hash_id = Animator.StringToHash("player reload blend");
            var state_normalized_start_time = 0.15f;
            player.animator_object.CrossFadeInFixedTime(state_hash_id, state_normalized_start_time);
            // At 1.5 the whole reload plays half again as fast. ExitState sets the speed back to 1
            // so other states play at normal speed.
            player.animator_object.speed = (player.adrenaline > 0) ? 1.5f : 1f;
        }

        // Runs as the state is entered, not at a trigger, so it takes effect even if the animation
        // is cut short.
        inventory_manager.ReloadWeapon();
    }

    public override void ExitState()
    {
        can_action = false;
        if (player.animator_object != null)
            player.animator_object.speed = 1;
    }

    public override void FrameUpdate()
    {
        // Until CanAction fires, the player neither turns nor leaves this state from input.
        if (can_action)
        {
            player.angle = SharedPlayerFunc.TargetLock
            (player.transform,
            player.current_target,
            player.target_rotation,
            player.angle,
            player.data.turn_speed);

            SharedPlayerFunc.RotatePlayer
            (player.transform,
            player.target_rotation,
            player.angle,
            player.data.turn_speed);

            var aim_input = player.read_input ? player.input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
            var reload_input = player.read_input ? player.input.CharacterControls.Reload.ReadValue<float>() : 0;

            if (aim_input == 0)
            {
                player_state_machine.ChangeState(player.idle_state);
            }
            else if (reload_input == 0)
            {
                if (player.can_attack && player.attack_buffer)
                {
                    player.state_machine.ChangeState(player.shoot_state);
                }
            }
            else if (Inventory.equipped.clip < Inventory.equipped.clip_size && inventory_manager != null && inventory_manager.GetAmmoCount(Inventory.equipped.corresponding_ammo) > 0)
            {
                // Re-entering reload runs ExitState and then EnterState, which restarts the clip
                // and calls ReloadWeapon again.
                player.state_machine.ChangeState(player.reload_state);
            }
        }
    }
}
