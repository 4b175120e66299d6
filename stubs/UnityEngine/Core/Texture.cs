// Stand-in for Unity's Texture: base of image assets (no pixels here).
namespace UnityEngine
{
    /// <summary>Base class of textures.</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }
}
