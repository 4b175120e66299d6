// Stand-in for the Cinema Director item S_CutscenePauseUIItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutscenePauseUIItem
    {
        public delegate void OnPauseUICall(string p0, int p1);
    }
}
