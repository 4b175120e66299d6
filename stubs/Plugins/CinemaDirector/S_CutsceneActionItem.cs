// Stand-in for the Cinema Director item S_CutsceneActionItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneActionItem
    {
        public delegate void OnStoryActionCall(int p0, int p1, float p2);
    }
}
