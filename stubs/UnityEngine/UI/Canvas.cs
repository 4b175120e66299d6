// Stand-in for Unity's Canvas: the UI root; scale 1; ForceUpdateCanvases runs the layout groups.
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor
        {
            get { return 1f; }
        }

        /// <summary>Lays out every active layout group now, children before their parents.</summary>
        public static void ForceUpdateCanvases()
        {
            LayoutGroup.LayoutAll();
        }
    }
}
