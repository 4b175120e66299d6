// Stand-in for the Cinema Director item S_CutsceneEffectItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneEffectItem
    {
        public delegate void OnStoryEffectCall(int p0, string p1, float p2, float p3, float p4, float p5, string p6);
    }
}
