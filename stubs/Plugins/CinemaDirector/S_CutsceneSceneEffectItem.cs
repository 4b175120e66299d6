// Stand-in for the Cinema Director item S_CutsceneSceneEffectItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneSceneEffectItem
    {
        public delegate void OnStorySceneEffectCall(string p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7);
    }
}
