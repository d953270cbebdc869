// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: a tween's loops and ease.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }
    }
}
