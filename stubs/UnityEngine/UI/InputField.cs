// Stand-in for Unity's UI InputField: only its validation delegate type is used.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        /// <summary>Returns the character to insert for addedChar (or '\0' to reject it).</summary>
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
    }
}
