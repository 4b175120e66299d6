// Stand-in for Unity's VerticalLayoutGroup: children top to bottom.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void PlaceChildren()
        {
            PlaceAlongAxis(true);
        }

        internal override Vector2 GetPreferredSize()
        {
            return GetSizeAlongAxis(true);
        }
    }
}
