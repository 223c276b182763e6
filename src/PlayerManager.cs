/*
 * Drives the player character. It owns the input actions, the state objects and the state machine
 * that switches between them, and keeps shared combat values that the states read and write. Awake
 * builds the inputs, alarms and states. Start restores health, infection, adrenaline and crit
 * values from persistent data and enters the idle state. Each frame Update runs the attack
 * cooldown and buffer, refreshes aim and target lock, and applies optional gravity. It then calls
 * the current state's FrameUpdate, eases the camera tracker toward the player–target midpoint,
 * runs the interact window, drains adrenaline and sets audio volume.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.InputSystem;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Awake reads a fire rate from this asset, so it must be assigned before the component wakes.
    /// </summary>
    [SerializeField]
    public PlayerDataSOBase data;

    /// <summary>
    /// Starting position of the camera tracker. Only its height is used, as the vertical offset
    /// added in FindMidwayPoint.
    /// </summary>
    private Vector3 player_cam_track_pos;

    public Transform test_object;

    #region Gravity 
    public bool gravity_active;
    private float grav = 1f;
    /// <summary>
    /// Only Gravity changes this downward speed: it grows by grav each frame and is held at
    /// v_max_fallspeed.
    /// </summary>
    private float v_speed;
    private float v_max_fallspeed = 19.5f;
    #endregion

    #region Member_Variables
    private GameObject player;
    private GameObject cam_track_obj;
    private float aim_direction;
    /// <summary>
    /// True only while AttackBufferUpdate waits. This lets PlayerAttackHandler keep the buffer
    /// alive after shoot is released.
    /// </summary>
    private bool attack_buffer_coroutine_running;

    private float current_attack_time;

    public int crit_countdown { get; set; }
    public float infection { get; set; }

    /// <summary>
    /// Its duration follows the equipped weapon's fire rate through UpdateAttackAlarmTime.
    /// </summary>
    public AlarmStruct attack_cooldown_alarm;
    /// <summary>
    /// An interact press opens a 0.25-second window that POIManager polls through
    /// PlayerInteractInputAlarmInProgress.
    /// </summary>
    private AlarmStruct interact_buffer_alarm;

    public bool can_random_crit { get; set; }
    #endregion

    #region Player Stats
    public int max_health { get; set; }
    public int current_health { get; set; }

    public CharacterController character_controller { get; set; }

    public Animator animator_object { get; set; }

    public ZombieManager zombie_assailant { get; set; }

    public float adrenaline { get; set; } = 100f;
    #endregion

    #region Sounds
    public AudioSource audio_source { get; set; }
    public PlayerAudioBank audio_bank { get; set; }
    #endregion

    #region Target Lock Data
    public List<GameObject> enemy_targets { get; set; }
    public GameObject current_target { get; set; }
    #endregion

    #region Input
    public PlayerInput input { get; set; }

    public bool lock_rotation { get; set; }
    public float joystick_direction { get; set; }

    public bool attack_buffer { get; set; }
    public bool can_attack { get; set; }
    public bool i_frames { get; set; }

    public bool read_input { get; set; } = true;
    public Vector2 js_left_input { get; set; } = Vector2.zero;
    #endregion

    private Coroutine attack_buffer_coroutine;
    public Coroutine damage_target_coroutine;
    public Coroutine player_footstep_sfx_coroutine;
    private Coroutine activate_iframes_coroutine;

    #region Player State Machine
    public PlayerStateMachine state_machine { get; set; }
    public PlayerIdleState idle_state { get; set; }
    public PlayerAimStartState aim_start_state { get; set; }
    public PlayerAimLoopState aim_loop_state { get; set; }
    public PlayerShootState shoot_state { get; set; }
    public PlayerMoveState move_state { get; set; }
    public PlayerStunState stun_state { get; set; }
    public PlayerDodgeState dodge_state { get; set; }
    public PlayerDeathState death_state { get; set; }
    public PlayerReloadState reload_state { get; set; }
    public PlayerBittenState bitten_state { get; set; }
    public PlayerBumpState bump_state { get; set; }
    #endregion

    #region Player Stats
    public float magnitude { get; set; }
    public float move_speed { get; set; }
    public float vel { get; set; }
    public float angle { get; set; }
    public Quaternion target_rotation { get; set; } = Quaternion.Euler(Vector3.zero);
    public float degree_lock_break { get; set; } = 8f;

    #endregion

   private void Awake()
    {
        character_controller = GetComponent<CharacterController>();
        animator_object = GetComponentInChildren<Animator>();

        enemy_targets = new List<GameObject>();

        input = new PlayerInput();

        current_attack_time = data.handgun_fire_rate; //Default Value

        attack_cooldown_alarm = new AlarmStruct(current_attack_time);
        interact_buffer_alarm = new AlarmStruct(.25f);
        // Created cancelled, so no interact window is open until the player presses interact.
        interact_buffer_alarm.Cancel();

        // Every state shares this manager and the one state machine. Start enters idle_state, so
        // all of them must exist before Start runs.
        state_machine = new PlayerStateMachine();
        idle_state = new PlayerIdleState(this, state_machine);
        aim_start_state = new PlayerAimStartState(this, state_machine);
        aim_loop_state = new PlayerAimLoopState(this, state_machine);
        move_state = new PlayerMoveState(this, state_machine);
        shoot_state = new PlayerShootState(this, state_machine);
        reload_state = new PlayerReloadState(this, state_machine);
        stun_state = new PlayerStunState(this, state_machine);
        dodge_state = new PlayerDodgeState(this, state_machine);
        bitten_state = new PlayerBittenState(this, state_machine);
        death_state = new PlayerDeathState(this, state_machine);
        bump_state = new PlayerBumpState(this, state_machine);

        // Stick input is stored on both performed and canceled. While read_input is false it is
        // forced to zero.
        input.CharacterControls.Move.performed += ctx =>
        {
            js_left_input = read_input ? ctx.ReadValue<Vector2>() : Vector2.zero;
        };

        input.CharacterControls.Move.canceled += ctx =>
        {
            js_left_input = read_input ? ctx.ReadValue<Vector2>() : Vector2.zero;
        };

        // Interact is accepted only from the idle or move state and only at normal time scale.
        input.CharacterControls.Interact.started += ctx =>
        {
            if (state_machine.current_player_state != idle_state && state_machine.current_player_state != move_state)
            {
                return;
            }

            if (Time.timeScale == 1)
            {
                interact_buffer_alarm.Reset();
            }
        };

        // An aim value of 1 means a grounded zombie is locked or the stick is pulled down. In that
        // case the lock is rebuilt from the nearest enemy. Otherwise it advances to the next valid
        // enemy in the current list.
        input.CharacterControls.ChangeTarget.started += ctx =>
        {
            aim_direction = AimDirection();

            if (aim_direction == 1.0f)
            {
                ActivateTargetLock(true);
            }
            else
            {
                FindEnemyTarget(false, aim_direction);
            }
        };

        // Pressing aim rebuilds the sorted list. With no target yet, IndexOf gives -1, so the
        // search starts at the nearest enemy.
        input.CharacterControls.AimEnemy.started += ctx =>
        {
            ActivateTargetLock(false);

            lock_rotation = false;
        };

        input.CharacterControls.AimEnemy.canceled += ctx =>
        {
            current_target = null;

            lock_rotation = false;
        };

        // A shoot press while aim is held and the clip is not empty restarts the timed attack
        // buffer for the equipped weapon. Stopping the previous coroutine first keeps only one
        // timer running.
        input.CharacterControls.Shoot.started += ctx =>
        {
            if ((read_input ? input.CharacterControls.AimEnemy.ReadValue<float>() : 0) != 0)
            {
                if (Inventory.equipped.clip > 0)
                {
                    if (attack_buffer_coroutine != null)
                    {
                        StopCoroutine(attack_buffer_coroutine);
                    }
                    attack_buffer_coroutine = StartCoroutine(AttackBufferUpdate(Inventory.equipped.attack_buffer_time));
                }
            }
        };
    }

    private void Start()
    {
        audio_source = GetComponent<AudioSource>();
        audio_bank = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<PlayerAudioBank>();

        zombie_assailant = null;
        // Entering idle here gives Update a current state to call on its first frame.
        state_machine.Initialize(idle_state);
        max_health = data.max_hp;
        // These values come from PlayerPersistentData, not from the data asset. Only the maximum
        // comes from max_hp.
        current_health = PlayerPersistentData.player_hp;
        crit_countdown = PlayerPersistentData.crit_countdown;
        infection = PlayerPersistentData.infection;
        adrenaline = PlayerPersistentData.adrenaline;
        can_random_crit = PlayerPersistentData.can_random_crit;

        aim_direction = .5f;
        cam_track_obj = GameObject.FindGameObjectWithTag("CameraTracker");
        player_cam_track_pos = cam_track_obj.transform.position;
        player = GameObject.FindGameObjectWithTag("Player");

        attack_buffer = false;
        attack_buffer_coroutine_running = false;
        // Keeps only the yaw of the spawn rotation, replacing the zero default.
        target_rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        angle = transform.rotation.eulerAngles.y;

        PlayerScenePositionManager player_scene_manager = GameObject.FindGameObjectWithTag("PSPManager").GetComponent<PlayerScenePositionManager>();

        if (player_scene_manager != null)
        {
            player_scene_manager.SetPlayerPosition();
        }

        // Both calls read Inventory.equipped, so the renderers, animator weapon value and cooldown
        // match the carried weapon from the first frame.
        UpdateEquippedMeshDisplay();
        UpdateAttackAlarmTime();
    }

    /// <summary>
    /// PlayerInput is built in Awake, which runs before OnEnable. Its actions stay enabled only
    /// while this component is enabled.
    /// </summary>
    private void OnEnable()
    {
        input.CharacterControls.Enable();
    }

    private void OnDisable()
    {
        input.CharacterControls.Disable();
    }

    private void Update()
    {
        // Attack and aim handling run before the state's FrameUpdate, so states see this frame's
        // can_attack, attack_buffer and target.
        PlayerAttackHandler();
        TargetLockHandler();

        if (gravity_active)
        {
            Gravity();
        }

        state_machine.current_player_state.FrameUpdate();
        // Lerping by 0.2 moves the tracker a fifth of the remaining distance each frame: from 10
        // units away to 8, then 6.4.
        cam_track_obj.transform.position = Vector3.Lerp(cam_track_obj.transform.position, FindMidwayPoint(player, current_target), .2f);

        // The interact window counts down only while it has time left. A time scale of zero
        // cancels it.
        if (interact_buffer_alarm.ContainsTime())
        {
            interact_buffer_alarm.Run();
        }

        if (Time.timeScale == 0)
        {
            interact_buffer_alarm.Cancel();
        }

        if (adrenaline > 0)
        {
            // Drain rate is 100 over adrenaline_time seconds, about 3.33 per second for 30. A
            // value pushed below zero is set to 0 on the next frame.
            adrenaline -= Time.deltaTime * (100 / data.adrenaline_time);
        }
        else
        {
            adrenaline = 0;
        }

        // Footstep and reload clips play at 0.35 volume, and every other clip at full volume.
        if (audio_source.clip == audio_bank.footsteps_sfx || audio_source.clip == audio_bank.handgun_reload_clip_sfx || audio_source.clip == audio_bank.handgun_reload_input_sfx)
        {
            audio_source.volume = .35f;
        }
        else
        {
            audio_source.volume = 1f;
        }

        if (test_object != null)
        {
            Debug.Log("Distance from object: " + Vector3.Distance(transform.position, test_object.position));
        }
    }

    /// <summary>
    /// Restarting the coroutine gives each call a full i_frames_reset_time from now, instead of
    /// letting an earlier timer end invulnerability sooner.
    /// </summary>
    public void ActivateIFrames()
    {
        if (activate_iframes_coroutine != null)
        {
            StopCoroutine(activate_iframes_coroutine);
        }
        activate_iframes_coroutine = StartCoroutine(UpdateIFrames(data.i_frames_reset_time));
    }

    /// <summary>
    /// While this runs the buffer stays true even if shoot is released. A new shoot press stops and
    /// restarts it.
    /// </summary>
    private IEnumerator AttackBufferUpdate(float timer)
    {
        attack_buffer = true;
        attack_buffer_coroutine_running = true;
        yield return new WaitForSeconds(timer);
        attack_buffer = false;
        attack_buffer_coroutine_running = false;
    }

    /// <summary>
    /// Clears player_footstep_sfx_coroutine after the delay, so a non-null field means the delay is
    /// still running.
    /// </summary>
    public IEnumerator PreventAnimationTriggerCollsionSFX(float timer)
    {
        yield return new WaitForSeconds(timer);
        player_footstep_sfx_coroutine = null;
    }

    /// <summary>
    /// Same pattern for damage_target_coroutine: it stays non-null until the delay passes.
    /// </summary>
    public IEnumerator PreventTargetDamageCollision(float timer)
    {
        yield return new WaitForSeconds(timer);
        damage_target_coroutine = null;
    }

    private IEnumerator UpdateIFrames(float timer) 
    {
        i_frames = true;
        yield return new WaitForSeconds(timer);
        i_frames = false;
    }

    #region Determine Direction of Aim
    /// <summary>
    /// Returns 1 when the locked target is a grounded zombie, after easing the animator toward a
    /// distance-based value. Otherwise it maps the stick's vertical input: above 0.25 gives 0,
    /// below -0.25 gives 1, and anything else gives 0.5. It then eases the animator halfway toward
    /// that value.
    /// </summary>
    public float AimDirection()
    {
        ZombieManager zombie_object = null;
        if (current_target != null)
        {
            zombie_object = current_target.GetComponent<ZombieManager>();
        }

        float aim_direction_current = animator_object.GetFloat("aim_direction");
        float aim_direction_speed = .5f;

        if (zombie_object != null && zombie_object.grounded)
        {
            float target_distance = Vector3.Distance(transform.position, current_target.transform.position);

            // Distance is clamped to 3..6 units and mapped linearly from 1 down to 0.5. At 4.5
            // units, 1 - (1.5 / 3) * 0.5 = 0.75. The next clamp raises anything under 0.6, so 6
            // units gives 0.6.
            target_distance = Mathf.Clamp(target_distance, 3f, 6f);

            float normalized_target_distance = 1f - ((target_distance - 3f) / 3f) * 0.5f;
            normalized_target_distance = Mathf.Clamp(normalized_target_distance, 0.6f, 1f);

            // A lerp factor of 0.5 moves the parameter halfway per call: from 0.5 toward 0.75
            // gives 0.625.
            animator_object.SetFloat("aim_direction", Mathf.Lerp(aim_direction_current, normalized_target_distance, aim_direction_speed));
            return 1f;
        }
        
        Vector2 input_direction = read_input ? input.CharacterControls.Move.ReadValue<Vector2>() : Vector2.zero;
        float aim_to_set = .5f;


        if (input_direction.y == 0)
        {
            aim_to_set = .5f;
        }
        else if(input_direction.y > .25f)
        {
            aim_to_set = 0f;
        }
        else if(input_direction.y < -.25f)
        {
            aim_to_set = 1f;
        }

        animator_object.SetFloat("aim_direction", Mathf.Lerp(aim_direction_current, aim_to_set, aim_direction_speed));
        return aim_to_set;
    }

    #endregion

    /// <summary>
    /// Clears and refills the list, sorts it nearest first, then picks a target. With closest set,
    /// the search starts at index 0 whatever the current target is.
    /// </summary>
    private void ActivateTargetLock(bool closest)
    {
        enemy_targets.Clear();
        FillEnemyList();

        if (enemy_targets.Count > 0)
        {
            SortGameObjectsByDistance(enemy_targets);
        }

        aim_direction = AimDirection();
        FindEnemyTarget(closest, aim_direction);
    }

    /// <summary>
    /// Re-locks only when the aim value changes while aim is held and nothing is locked.
    /// </summary>
    private void TargetLockHandler()
    {
        float aim_current = aim_direction;
        float read_aim = read_input ? input.CharacterControls.AimEnemy.ReadValue<float>() : 0;

        aim_direction = AimDirection();

        if (aim_current != aim_direction && read_aim != 0 && current_target == null)
        {
            ActivateTargetLock(false);
        }
    }
    //We can fill the enemy list and sort it

    #region Functions for Target Lock

    public void FillEnemyList()
    {
        // Enemies are appended, so ActivateTargetLock clears the list first to avoid duplicates.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (enemies.Length > 0)
        {
            foreach (GameObject enemy in enemies)
            {
                enemy_targets.Add(enemy);
            }
        }
    }

    public void SortGameObjectsByDistance(List<GameObject> targets)
    {
        // List.Sort is not stable, so enemies at exactly equal distance may come out in either
        // order.
        targets.Sort(CompareByDistance);
    }

    private int CompareByDistance(GameObject go_1, GameObject go_2)
    {
        // Distances are measured from the player's position at sort time.
        float distance_1 = Vector3.Distance(go_1.transform.position, transform.position);
        float distance_2 = Vector3.Distance(go_2.transform.position, transform.position);

        return distance_1.CompareTo(distance_2);
    }
    #endregion

    #region Gravity
    private void Gravity()
    {
        // Speed rises by grav per frame rather than per second, so fall acceleration depends on
        // frame rate.
        v_speed = v_speed < v_max_fallspeed ? v_speed + grav : v_max_fallspeed;
        // Moves along the player's local down direction scaled by frame time. At the cap and 60
        // frames per second that is about 0.33 units per frame.
        character_controller.Move(-transform.up * v_speed * Time.deltaTime);
    }
    #endregion

    #region Get Enemy Target
   /// <summary>
   /// Walks the list once in a circle, starting after the current target's index, and locks the
   /// first enemy that passes its checks. If none passes, current_target is left as it was.
   /// </summary>
   private void FindEnemyTarget(bool closest, float aim_direction)
    {
        int enemy_list_size = enemy_targets.Count;

        if (enemy_list_size > 0)
        {
            // With three enemies and the current target at index 2, the loop visits 0, 1, 2. With
            // closest, the start is -1, so it also visits 0, 1, 2 from the nearest.
            int index = closest ? -1 : enemy_targets.IndexOf(current_target);
            ZombieManager zombie = null;
            BasiliskManager basilisk = null;

            for (int i = 0; i < enemy_list_size; i++)
            {
                index = index < enemy_list_size - 1 ? index + 1 : 0;

                zombie = enemy_targets[index].GetComponent<ZombieManager>();
                basilisk = enemy_targets[index].GetComponent<BasiliskManager>();

                if (zombie != null)
                {
                    RaycastHit hit = SharedObjectFunc.CheckRaycastObstaclesByMask(transform, zombie.transform, "SolidGeometry");

                    // A zombie needs a clear line with no SolidGeometry hit and health above zero.
                    // A grounded one is taken only when aim is 1. Once any target exists, a
                    // candidate must also be closer than max_aim_distance.
                    if (hit.collider == null && zombie.current_health > 0 && (!zombie.grounded || (zombie.grounded && aim_direction == 1.0f)) && (current_target == null || Vector3.Distance(transform.position, enemy_targets[index].transform.position) < data.max_aim_distance))
                    {
                        current_target = enemy_targets[index];
                        break;
                    }
                }
                else if (basilisk != null)
                {
                    RaycastHit hit = SharedObjectFunc.CheckRaycastObstaclesByMask(transform, basilisk.transform, "SolidGeometry");

                    // A basilisk needs only a clear line and health above zero. No distance or aim
                    // check applies.
                    if (hit.collider == null && basilisk.current_health > 0)
                    {
                        current_target = enemy_targets[index];
                        break;
                    }
                }
            }
        }
    }
    #endregion

    // We can now handle the player's attacks
    #region Player Attack Logic

    public void PlayerAttackHandler()
    {
        //If player has adrenaline and the remaining cooldown is past half of the required cooldown, we jump straight to half
        if (adrenaline > 0 && attack_cooldown_alarm.time_remaining > (attack_cooldown_alarm.default_start_time / 2))
        {
            // With the handgun's 0.6-second rate, anything over 0.3 seconds left is cut to 0.3.
            attack_cooldown_alarm.SetInSeconds(attack_cooldown_alarm.default_start_time / 2);
        }

        attack_cooldown_alarm.Run();

        // can_attack is the inverse of the cooldown being in process.
        if (attack_cooldown_alarm.InProcess())
        {
            can_attack = false;
        }

        else
        {
            can_attack = true;
        }

        float target_lock_pressed = read_input ? input.CharacterControls.AimEnemy.ReadValue<float>() : 0;
        float shoot_pressed = read_input ? input.CharacterControls.Shoot.ReadValue<float>() : 0;

        // if we are holding aim and shoot, we enter an attack buffer
        if (target_lock_pressed != 0 && shoot_pressed != 0 && Inventory.equipped.clip > 1)
        {
            // Holding both buffers only while more than one round remains. The shoot-press handler
            // covers the last round with its timed buffer.
            attack_buffer = true;
        }
        else if (target_lock_pressed == 0 || (shoot_pressed == 0 && !attack_buffer_coroutine_running))
        {
            // The buffer ends when aim is released, or when shoot is released and no timed buffer
            // from a press is still running.
            attack_buffer = false;
        }
    }
    #endregion

    /// <summary>
    /// Adrenaline halves damage with integer division, full infection then multiplies it, and
    /// shadow_amount raises infection within 0..100. Example: 25 damage with adrenaline becomes 12,
    /// and at infection 100 with multiplier 3 it becomes 36.
    /// </summary>
    public void Damage(int damage_amount, int shadow_amount, string state_name)
    {
        damage_amount = adrenaline > 0 ? damage_amount / 2 : damage_amount;
        damage_amount = infection >= 100 ? (int)(damage_amount * data.infection_damage_multiplier) : damage_amount;
        current_health -= damage_amount;
        infection = Mathf.Clamp(infection + shadow_amount, 0, 100);

        // Death takes priority. Otherwise only the name "stun" grants invulnerability and changes
        // state; other names change health and infection alone.
        if (current_health <= 0)
        {
            state_machine.ChangeState(death_state);
        }
        else
        {
            if (state_name == "stun")
            {
                ActivateIFrames();
                state_machine.ChangeState(stun_state);
            }
        }
    }

    public void Die()
    {
        
    }

    #region State Variables To Update
    public void UpdateAttackAlarmTime()
    {
        // The handgun rate is the fallback when neither weapon name matches. The chosen value goes
        // to both current_attack_time and the cooldown alarm.
        float new_time = data.handgun_fire_rate; //Default Value

        if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
        {
            new_time = data.handgun_fire_rate;
        }
        if (Inventory.equipped.name == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
        {
            new_time = data.shotgun_fire_rate;
        }

        current_attack_time = new_time;
        attack_cooldown_alarm.UpdateAndReset(new_time);
    }

    public void ResetAttackAlarmCooldown()
    {
        attack_cooldown_alarm.Reset();
    }

    public bool PlayerInteractInputAlarmInProgress()
    {
        return interact_buffer_alarm.InProcess();
    }
    #endregion

    #region Camera Tracker Logic
    /// <summary>
    /// Both positions are raised by the tracker's starting height before averaging. With no target
    /// it returns the player's position plus that height. Example: player at y 0, target at y 2,
    /// height 1.5 gives (1.5 + 3.5) / 2 = 2.5.
    /// </summary>
    public Vector3 FindMidwayPoint(GameObject obj1, GameObject obj2)
    {
        if (obj1 == null || obj2 == null)
        {
            return transform.position + new Vector3(0, player_cam_track_pos.y);
        }

        Vector3 position_1 = obj1.transform.position + new Vector3(0, player_cam_track_pos.y);
        Vector3 position_2 = obj2.transform.position + new Vector3(0, player_cam_track_pos.y);

        Vector3 midpoint = (position_1 + position_2) / 2f;

        return midpoint;
    }
    #endregion

    public void UpdateEquippedMeshDisplay()
    {
        PlayerHandgunRenderer player_handgun = GetComponentInChildren<PlayerHandgunRenderer>();
        PlayerShotgunRenderer player_shotgun = GetComponentInChildren<PlayerShotgunRenderer>();

        // Both renderers are hidden first so at most one weapon shows. The magnum reuses the
        // handgun model with weapon value 1, and an unknown name shows no weapon.
        player_handgun.ToggleRenderer(false);
        player_shotgun.ToggleRenderer(false);

        switch (Inventory.equipped.name)
        {
            case "handgun":
                player_handgun.ToggleRenderer(true);
                animator_object.SetFloat("weapon", 0);
                break;
            case "shotgun":
                player_shotgun.ToggleRenderer(true);
                animator_object.SetFloat("weapon", .5f);
                break;
            case "magnum":
                player_handgun.ToggleRenderer(true);
                animator_object.SetFloat("weapon", 1);
                break;
            default:
                animator_object.SetFloat("weapon", 0);
                break;
        }
    }



}
