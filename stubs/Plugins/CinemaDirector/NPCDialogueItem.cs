// Stand-in for the Cinema Director item NPCDialogueItem (only its nested callback delegate is named by the game).
namespace CinemaDirector
{
    public class NPCDialogueItem
    {
        public delegate void OnStoryDialogCall(string p0);
    }
}
