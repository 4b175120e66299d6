// Stand-in for the Cinema Director item S_CutsceneUIEffectItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneUIEffectItem
    {
        public delegate void OnStoryUIEffectCall(string p0, float p1, float p2);
    }
}
