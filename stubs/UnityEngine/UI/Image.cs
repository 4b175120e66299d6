// Stand-in for Unity's UI Image: holds its sprite; nothing is rendered.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
}
