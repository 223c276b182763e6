/// <summary>
/// Plays a short stun reaction when the zombie is bumped: it stops the agent, plays the body hit
/// sound, and returns to seeking when the animation sends SeekTransition or None. The two public
/// flags are read only on entry, and they choose the clip.
/// </summary>
public class ZombieBumpState : ZombieState
{
    public bool bump_back;
    public bool bump_back_left_dir;
    public ZombieBumpState(ZombieManager zombie, ZombieStateMachine zombie_state_machine) : base(zombie, zombie_state_machine)
    {
    }

    public override void AnimationTriggerEvent(ZombieAnimationTriggerEvent.AnimationTriggerType trigger_type)
    {
        if (trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.SeekTransition || trigger_type == ZombieAnimationTriggerEvent.AnimationTriggerType.None)
        {
            zombie.state_machine.ChangeState(zombie.seek_state);
        }
    }

    public override void EnterState()
    {
        int forward_bump_hash = UnityEngine.Animator.StringToHash("left shoulder front stun");
        int backward_bump_hash = UnityEngine.Animator.StringToHash("right shoulder front stun");

        // With bump_back false the clip is "zombie bump forward"; with it true, bump_back_left_dir
        // picks "left shoulder front stun" if true and "right shoulder front stun" if false.
        int random_bump_animation = bump_back_left_dir ? forward_bump_hash : backward_bump_hash;
        int animation_to_play = !bump_back ? UnityEngine.Animator.StringToHash("zombie bump forward") : random_bump_animation;
        zombie.animator_object.CrossFadeInFixedTime(animation_to_play, 0.15f);

        // set agent speed to 0
        UnityEngine.AI.NavMeshAgent nav_mesh_agent = zombie.GetComponent<UnityEngine.AI.NavMeshAgent>();
        nav_mesh_agent.speed = 0;

        // hit sounds
        EnemyAudioBank audio_bank_object = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<EnemyAudioBank>();
        // The clip is looked up from the object tagged AudioManager each time the state is
        // entered.
        zombie.audio_source.clip = audio_bank_object.body_hit;
        zombie.audio_source.Play();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void FrameUpdate()
    {
        base.FrameUpdate();
    }
}
