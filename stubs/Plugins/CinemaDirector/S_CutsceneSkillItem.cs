// Stand-in for the Cinema Director item S_CutsceneSkillItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class S_CutsceneSkillItem
    {
        public delegate void OnStorySkillCall(int p0, int p1, int p2);
    }
}
