// Stand-in for DOTween's DOGetter delegate (only the type is named by the game).
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
