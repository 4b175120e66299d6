// Stand-in for Unity's UI Text: holds its string; nothing is rendered.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
