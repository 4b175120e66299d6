// Stand-in for Unity's Sprite: a placeholder image over a Texture2D.
namespace UnityEngine
{
    /// <summary>A sprite showing a texture.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite(Texture2D texture)
        {
            this.texture = texture;
            name = texture.name;
        }

        public Texture2D texture { get; private set; }
    }
}
