// Stand-in for Unity's LayoutUtility: preferred sizes, from a layout group or else the rect itself.
namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect)
        {
            var group = rect.GetComponent<LayoutGroup>();
            return group != null && group.isActiveAndEnabled ? group.GetPreferredSize().x : rect.rect.width;
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            var group = rect.GetComponent<LayoutGroup>();
            return group != null && group.isActiveAndEnabled ? group.GetPreferredSize().y : rect.rect.height;
        }
    }
}
