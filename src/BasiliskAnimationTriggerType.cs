/// <summary>
/// The basilisk's animation events; its clips send none yet.
/// </summary>
public partial class BasiliskAnimationTriggerEvent
{
    public enum AnimationTriggerType
    {
    }
}
