// Stand-in for Unity's MaskableGraphic: a Graphic that a mask may clip (no clipping here).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
