// Stand-in for Unity's RenderSettings: the scene's render settings (only the skybox material).
namespace UnityEngine
{
    /// <summary>Scene render settings; skybox is null until set.</summary>
    public sealed class RenderSettings : Object
    {
        public static Material skybox { get; set; }
    }
}
