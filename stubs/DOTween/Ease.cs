// Stand-in for DOTween's DG.Tweening.Ease: the easing curves a tween can follow.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
    }
}
