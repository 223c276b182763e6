using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class ZombieManager : MonoBehaviour
{

    // Material that zombie mesh/texture uses.
    private Material zombie_material;

    // Type of Behaviors for the zombies.
    public enum behavior
    {
        // Stay in same position in level, but will look and lock onto player.
        stationary,
        // Zombies will run towards the player if seen directly looking at them.
        in_sight,
        // If one zombie sees the player, all zombies with this tag become hostile.
        group_alert,
        // If the player gets into a zombie's camera FOV (even if blocked), it goes hostile.
        in_view_alert,
        // Zombie will aggro on the player when enter the level and will not stop till player is dead.
        constant_alert,
        // Setting the default to none.
        none
    };

    // Zombie health
    public int current_health = 480;

    // Zombie audio source component.
    public AudioSource audio_source { get; set; }

    // Zombie animator component.
    public Animator animator_object { get; set; }

    // Speed that the zombie walks at.
    public float walk_speed { get; set; } = 0.75f;

    // Variance credit towards hp. Very small.
    public int instance_index;
    /// <summary>
    /// When set, Start adds a random amount in [-min_hp_variance, max_hp_variance) to health, the
    /// upper bound excluded by integer Range.
    /// </summary>
    public bool hp_variance;
    public int min_hp_variance;
    public int max_hp_variance;

    // Used to see if this zombie is first spawn. 
    public bool first_spawn { get; set; }

    public Transform head_transform { get; set; }
    // Behaviors of zombies. Primary and secondary behaviors. 
    public behavior primary_behavior;
    /// <summary>
    /// none means no secondary behaviour; group alert checks either slot.
    /// </summary>
    public behavior secondary_behavior = behavior.none;

    // Used to check if player is in camera view.
    public bool in_view_active { get; set; }

    // Allows us to use the grouping tag to allow for agroing zombies for group alert.
    public int group;

    // Status effect stun threshold. Can be stunned zero times in a row, but not often. Takes random number between 4 and 7 to stun.
    public float stun_threshold { get; set; } = 3;

    // Counter that ticks towards stun threshold.
    public float stun_counter { get; set; }


    // Status effect knockdown threshold. Can be knockdowned one time in a row, but not often. Takes random number between 1.5 and 9 to knock down.
    public float knockdown_threshold { get; set; } = 1;

    // Counter that ticks towards knockdown threshold.
    public float knockdown_counter { get; set; }

    // State machine for the zombie.
    public ZombieStateMachine state_machine { get; set; }

    // Idle state for zombie.
    public ZombieIdleState idle_state { get; set; }

    // Seek state for zombie.
    public ZombieSeekState seek_state { get; set; }

    // Melee state for zombie.
    public ZombieMeleeState melee_state { get; set; }

    // Death state for zombie.
    public ZombieDeathState death_state { get; set; }

    // Stun state for zombie.
    public ZombieStunState stun_state { get; set; }

    // Knockdown state for zombie.
    public ZombieKnockdownState knockdown_state { get; set; }

    // Get Up state for zombie.
    public ZombieGetUpState get_up_state { get; set; }

    // Lunge state for zombie.
    public ZombieLungeState lunge_state { get; set; }

    // Grab state for zombie.
    public ZombieGrabState grab_state { get; set; }

    // Bump state for zombie.
    public ZombieBumpState bump_state { get; set; }

    // Sleep state for zombie.
    public ZombieSleepState sleep_state { get; set; }

    // Whether or not zombie is on the ground.
    public bool grounded { get; set; }

    // Whether zombie should wake up when walking near player.
    public bool wake_near_player = true;

    // Whether zombie is asleep.
    public bool is_asleep;

    /// <summary>
    /// Every zombie needs a non-null array here, even an empty one, since Damage reads its Length.
    /// </summary>
    public GameObject[] linked_enemies;

    private PlayerManager player;
    private BloodSplatterManager bloodsplatter_manager;
    private EnemyAudioBank enemy_audio_bank;

    // Initialize state machine
    private void Awake()
    {
        // Awakening the state machine.
        state_machine = new ZombieStateMachine();

        // Awakening the idle stat.
        idle_state = new ZombieIdleState(this, state_machine);

        // Awakening the seek state.
        seek_state = new ZombieSeekState(this, state_machine);

        // Awakening the melee state.
        melee_state = new ZombieMeleeState(this, state_machine);

        // Awakening the death state.
        death_state = new ZombieDeathState(this, state_machine);

        // Awakening the stun state.
        stun_state = new ZombieStunState(this, state_machine);

        // Awakening the knockdown state.
        knockdown_state = new ZombieKnockdownState(this, state_machine);

        // Awakening the get up state.
        get_up_state = new ZombieGetUpState(this, state_machine);

        // Awakening the lunge state.
        lunge_state = new ZombieLungeState(this, state_machine);

        // Awakening the grab state.
        grab_state = new ZombieGrabState(this, state_machine);

        // Awakening the bump state.
        bump_state = new ZombieBumpState(this, state_machine);

        // Awakening the sleep state.
        sleep_state = new ZombieSleepState(this, state_machine);

        // Throws if no ZombieHeadTransform is in the children.
        head_transform = transform.GetComponentInChildren<ZombieHeadTransform>().transform;
    }

    private void Start()
    {
        Renderer rend = GetComponentInChildren<Renderer>();
        zombie_material = rend.material;
        audio_source = GetComponent<AudioSource>();

        GameObject audio_object = GameObject.FindGameObjectWithTag("AudioManager");

        enemy_audio_bank = audio_object.GetComponent<EnemyAudioBank>();

        GameObject player_object = GameObject.FindGameObjectWithTag("Player");
        player = player_object.GetComponent<PlayerManager>();

        bloodsplatter_manager = GetComponentInChildren<BloodSplatterManager>();

        animator_object = GetComponentInChildren<Animator>();

        // A zombie placed with zero health starts dead, so ZombieDeathState must cope with entry
        // before any damage.
        if(current_health <= 0)
        {
            state_machine.Initialize(death_state);
        }
        else if (is_asleep)
        {
            state_machine.Initialize(sleep_state);
        }
        else
        {
            state_machine.Initialize(idle_state);
        }


        // Overrides the property default of 3; 0.5 lets the first counted hit stun, and later
        // values are rerolled in 4..7 after a knockdown.
        stun_threshold = 0.5f;

        // The first knockdown needs between 1.5 and 9 counted hits.
        knockdown_threshold = Random.Range(1.5f, 9.0f);

        // In-view detection waits 0.25 s after start.
        StartCoroutine(ActivateCameraTrigger(0.25f));

        // Variance is applied once only; first_spawn is set afterwards.
        if(hp_variance && !first_spawn)
        {
            current_health += Random.Range(-min_hp_variance, max_hp_variance);
        }

        first_spawn = true;
    }

    private void Update()
    {

        // Dead zombies get no state updates.
        if (current_health > 0)
        {
            state_machine.current_state.FrameUpdate();
        }

        // Footstep clips play slightly louder than other clips.
        if(audio_source.clip == enemy_audio_bank.footstep_1 || audio_source.clip == enemy_audio_bank.footstep_2)
        {
            audio_source.volume = 0.65f;
        } else
        {
            audio_source.volume = 0.5f;
        }
    }

    // Adding some delay for the cooldown just in case.
    IEnumerator ActivateCameraTrigger(float timer)
    {
        yield return new WaitForSeconds(timer);
        in_view_active = true;
    }

    public void Damage(int damage_amount, string weapon)
    {
        // If zombie is linked to other enemies, and one gets damaged, all get alerted.
        if(linked_enemies.Length > 0)
        {
            ZombieManager linked_zombie = null;

            foreach(GameObject linked_enemy in linked_enemies)
            {
                if (linked_enemy != null) {
                    if(linked_enemy.activeInHierarchy)
                    {
                        linked_zombie = linked_enemy.GetComponent<ZombieManager>();
                        if (linked_zombie != null && linked_zombie.enabled) {

                            if (linked_zombie.is_asleep)
                            {
                                if (linked_zombie.state_machine.current_state == linked_zombie.sleep_state)
                                {
                                    linked_zombie.state_machine.ChangeState(linked_zombie.get_up_state);
                                }
                            }
                            else if (linked_zombie.state_machine.current_state == linked_zombie.idle_state)
                            {
                                linked_zombie.state_machine.ChangeState(linked_zombie.seek_state);
                            }
                        }
                    }
                }
            }
        }

        // Being hit wakes this zombie as well.
        if (state_machine.current_state == idle_state)
        {
            state_machine.ChangeState(seek_state);
        }
        else if (state_machine.current_state == sleep_state)
        {
            state_machine.ChangeState(get_up_state);
        }

        // One roll per hit, shared by the critical checks below.
        int rand_val = Random.Range(0, 100);
        float angle = player.AimDirection();

        /*
            Even if some hits are not "critical" in looks, they are registered as a death
            regardless, so we're just going to add some "artificial" crits in certain position
            context. 

            What these states pertain to is the notion for when the player is aiming. Most critical
            hits (headshots, crotch shots, or armless stuns) require precise aim. Given the most commonly
            used weapons in-game use a pistol and a shotgun, the shotgun has a wider radius of hitting the
            body, while the pistol has a more precise radius of shot. Thus, the bullet hits both from the
            pistol and the shotgun execute better 'critical' animations; in other words, only experienced
            players can do consistent instant critical kills, if ever, until they get really good. New
            player and players more invested into the aiming rather than button-clicking action types 
            will get better use out of the weapons directly in-hand, as opposed to the FPS player build
            the original company seemed to grasp at.

            Ofc, this means that players, after they've died enough time, can also eventually use the
            unique critical hits and learn how to adjust them into their gameplay.
        */

        if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.handgun])
        {
            /* 
                Critical kill formula. If RNG between 0-100 rolls below certain threshold, critical can
                happen. That critical is then applied to the instant kill.
            */

            int critical_rng = 2;

            // If bullet hit in head and player is standing/in a doorway.
            if (angle == 0.0f)
            {
                critical_rng = 6;
            }
            else if (angle == 0.5f && state_machine.current_state == stun_state && stun_state.kneel_down)
            {
                // If bullet hit to the shoulder/chest and player is in kneel state, increase by 1.5x the critical chance, but increase the damage in case it does not kill.
                critical_rng = 13;
                // Example: 40 damage becomes 60 on a kneeling zombie hit at aim 0.5, applied if
                // the crit does not trigger.
                damage_amount = (int)(damage_amount * 1.5f);
            }

            // A crit_countdown at or below zero forces a kill regardless of the roll.
            if (rand_val < critical_rng || player.crit_countdown <= 0)
            {
                if (rand_val < critical_rng)
                {
                    Debug.Log("RNG Critical Shot %: " + rand_val.ToString());
                }
                current_health = 0;
                death_state.critical_hit = true;
            }
        }
        else if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
        {
            // Shotgun criticals depend on distance, not on the roll.
            float distance = Vector3.Distance(player.transform.position, this.transform.position);

            // Being in a doorway and the bullet is able to hit the part of the zombie's head. Also if you're close enough to the head, might as well just kill the zombie with ease.
            if (angle == 0.0f)
            {
                // A head-level shot within 1 unit kills outright; beyond that damage drops to 65%,
                // e.g. 100 becomes 65.
                if (distance <= 1.0f)
                {
                    current_health = 0;
                    death_state.critical_hit = true;
                } else
                {
                    // If player head shot from farther away, reduce damage.
                    damage_amount = (int)(damage_amount * 0.65f);
                }
            }
            else if (angle == 0.5f && state_machine.current_state == stun_state && stun_state.kneel_down && distance <= 1.0f)
            {
                // If zombie is kneeling and player is within distance threshold. Will mean one-shot arms-less kill.
                current_health = 0;
                death_state.critical_hit = true;
            }

            if (rand_val < 15 && angle == 0.5f)
            {
                Debug.Log("RNG Armless Shot %: " + rand_val.ToString());
                GetComponentInChildren<ChangeZombieMaterial>().ChangeMaterial();
            }
        }

        // If hit from shotgun in air, treat like a headshot if area of zombie, but this armor will take half damage.
        if (angle == 1.0f && !grounded)
        {
            // At aim 1.0 on a standing zombie, shotgun damage is halved and other weapons are cut
            // to 65%; this stacks with the headshot cut only when the aim value matches both,
            // which it cannot.
            damage_amount = weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun] ? (int)(damage_amount * 0.5f) : (int)(damage_amount * 0.65f);
        }

        // Turns the angle of the hit into a string to use with the bloodsplatter system.
        string hit_area_animation = angle switch { 0.0f => "head",
                                                   0.5f => "torso",
                                                   1.0f => grounded ? "torso" : "legs",
                                                   _ => "torso"
        };

        // Activate blood splash effects and sound effects.

        bloodsplatter_manager.PlayAnimation(hit_area_animation);

        // Apply the damage to the zombie's health.
        current_health -= damage_amount;

        // A forced crit left health at 0, so subtracting damage takes it lower and skips status
        // effects.
        if (current_health > 0)
        {
            UpdateStatusEffects(weapon);
        } else
        {
            // The legshot and headshot flags must be set before Die so the death state can use
            // them on entry.
            if (hit_area_animation == "legs")
            {
                death_state.legshot = true;
            } else if (hit_area_animation == "head")
            {
                death_state.headshot = true;
            }

            Die();
        }
    }

    // Setting the status effects of the zombie for knockdown, stun, and gethitexposed.
    private void UpdateStatusEffects(string weapon = null)
    {
        float angle = player.AimDirection();
        float distance = Vector3.Distance(player.transform.position, this.transform.position);

        // A torso-level hit on a kneeling stunned zombie always knocks it down, and the counter is
        // set to the threshold so the reset below runs.
        if(state_machine.current_state == stun_state && stun_state.kneel_down && angle == 0.5f)
        {
            knockdown_state.kneeldown_knockdown = true;
            state_machine.ChangeState(knockdown_state);
            knockdown_counter = knockdown_threshold;
        } else
        {

            // Hits during knockdown or get up do not count toward stun or knockdown.
            if (state_machine.current_state != knockdown_state && state_machine.current_state != get_up_state)
            {
                // A shotgun within 3 units fills the stun counter at once; otherwise repeated hits
                // while stunned are not counted.
                if(weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun] && distance <= 3.0f)
                {
                    stun_counter = stun_threshold;
                } else if (state_machine.current_state != stun_state)
                {
                    stun_counter += 1;
                }

                knockdown_counter += 1;
            }

            if (stun_counter >= stun_threshold || knockdown_counter >= knockdown_threshold)
            {
                if (knockdown_counter >= knockdown_threshold)
                {
                    // Leg-level hits at the knockdown threshold trip on a shotgun and kneel
                    // otherwise.
                    if (angle == 1.0f)
                    {
                        if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
                        {
                            knockdown_state.shotgun_trip = true;
                            state_machine.ChangeState(knockdown_state);
                        }
                        else
                        {
                            stun_state.kneel_down = true;
                            state_machine.ChangeState(stun_state);
                        }
                    }
                    else
                    {
                        state_machine.ChangeState(knockdown_state);
                    }
                }
                else if (weapon == ItemDatabase.item_dictionary[ItemDatabase.item.shotgun])
                {
                    if (angle == 1.0f)
                    {
                        knockdown_state.shotgun_trip = true;
                        state_machine.ChangeState(knockdown_state);
                    }
                    else
                    {
                        stun_state.shotgun_used = true;
                        state_machine.ChangeState(stun_state);
                    }
                }
                else if (state_machine.current_state != stun_state || player.adrenaline > 0)
                {
                    if (angle == 1.0f)
                    {
                        stun_state.kneel_down = true;
                    }

                    state_machine.ChangeState(stun_state);
                }
            }
        }

        // After a knockdown both thresholds are rerolled, stun to 4..7 and knockdown to 1.5..9,
        // and both counters clear.
        if(knockdown_counter >= knockdown_threshold) {
            knockdown_threshold = Random.Range(1.5f, 9.0f);
            stun_threshold = Random.Range(4.0f, 7.0f);
            knockdown_counter = 0;
            stun_counter = 0;
        } else if (stun_counter >= stun_threshold && player.adrenaline <= 0)
        {
            stun_counter = 0;
        }

        Animator anim = GetComponentInChildren<Animator>();
        // Layers 1 and 2 are set to full weight so the additive kickback plays over the current
        // state's base animation.
        anim.SetLayerWeight(1, 1.0f);
        anim.SetLayerWeight(2, 1.0f);

        int torso_animation_hash = angle == 1.0f ? Animator.StringToHash("soft torso kickback") : Animator.StringToHash("hard torso kickback");
        anim.CrossFadeInFixedTime(torso_animation_hash, 0.0f, 1);

        if (angle == 1.0f)
        {
            anim.CrossFadeInFixedTime(Animator.StringToHash("right upper leg kickback"), 0.0f, 2);
        }
    }

    /// <summary>
    /// Does nothing once dead; a knocked-down zombie only dies here while airborne, otherwise it
    /// stays in knockdown with zero health.
    /// </summary>
    public void Die()
    {
        // If zombie is not dead.
        if (state_machine.current_state != death_state)
        {
            // If zombie is knocked down, will net more launch.
            if (state_machine.current_state == knockdown_state)
            {
                if (!grounded)
                {
                    death_state.cool_knockback = true;
                    state_machine.ChangeState(death_state);
                }
            }
            else
            {
                // Enter the death state.
                state_machine.ChangeState(death_state);
            }
        }
    }
}
