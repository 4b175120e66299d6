// Stand-in for Unity's Graphic: the base of drawn UI elements (nothing is drawn here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI element with a RectTransform and a colour.</summary>
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>The element's RectTransform, added if the object still has a plain Transform.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        public virtual Color color { get; set; } = Color.white;
    }
}
