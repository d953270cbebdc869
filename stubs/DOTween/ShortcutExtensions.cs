// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: tweens started on a Transform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var start = target.localPosition;
            var tweener = new Tweener { duration = duration };
            tweener.targetAlive = () => target != null;
            // Snapping is ignored in this stub, whereas DOTween rounds values to whole numbers.
            tweener.setter = t => target.localPosition = start + (endValue - start) * t;
            DOTween.tweens.Add(tweener);
            return tweener;
        }
    }
}
