// Stand-in for DOTween's DG.Tweening.DOVirtual: a delayed call, a tween that calls back once its
// delay has passed on the host's frames (on the frames' scaled time).
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var call = new Tweener { duration = delay, ease = Ease.Linear };
            call.targetAlive = () => true;
            call.setter = t =>
            {
                if (t >= 1f) callback();
            };
            DOTween.tweens.Add(call);
            return call;
        }
    }
}
