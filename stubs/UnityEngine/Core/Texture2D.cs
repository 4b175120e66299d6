// Stand-in for Unity's Texture2D: a blank placeholder image with a size.
namespace UnityEngine
{
    /// <summary>A 2D texture; only its size is kept.</summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
