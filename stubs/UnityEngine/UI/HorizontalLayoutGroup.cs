// Stand-in for Unity's HorizontalLayoutGroup: children left to right.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void PlaceChildren()
        {
            PlaceAlongAxis(false);
        }

        internal override Vector2 GetPreferredSize()
        {
            return GetSizeAlongAxis(false);
        }
    }
}
