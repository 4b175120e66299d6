// Stand-in for DOTween's DOSetter delegate (only the type is named by the game).
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
