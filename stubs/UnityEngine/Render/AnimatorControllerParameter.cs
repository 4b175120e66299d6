// Stand-in for Unity's AnimatorControllerParameter: one parameter of an animator's controller, by name.
namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }
}
