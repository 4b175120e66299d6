/// <summary>
/// One queued animator trigger: the state to play and its speed.
/// </summary>
public class AnimatorTriggerInfo
{
    public int animState;
    public float playSpeed;
}
