// Stand-in for Unity's LayerMask: layer names to fixed numbers (Unity's built-in ones plus the game's own).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Layer names and numbers.</summary>
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Scene", 8 }, { "SceneInteract", 9 }, { "Effect", 10 }, { "Walkable", 11 },
        };

        /// <summary>The layer number of a name, or -1 if there is no such layer.</summary>
        public static int NameToLayer(string layerName)
        {
            return layerName != null && s_Layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
