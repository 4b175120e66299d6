// Stand-in for Unity's CanvasScaler: holds its settings; the canvas scale stays 1.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>0 matches the reference width, 1 the height.</summary>
        public float matchWidthOrHeight { get; set; }

    }
}
