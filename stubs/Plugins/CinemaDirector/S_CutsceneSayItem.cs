// Stand-in for the Cinema Director item S_CutsceneSayItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneSayItem
    {
        public delegate void OnStorySayCall(int p0, string p1);
    }
}
