// Stand-in for DOTween's TweenCallback delegate (only the type is named by the game).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
