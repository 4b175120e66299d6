/// <summary>
/// Receives animation end and key events from an AnimatorControl.
/// </summary>
public interface IAnimationEventHandler
{
    void OnAnimEnd(int animState);
    void OnAnimationKeyEvent(string args);
}
