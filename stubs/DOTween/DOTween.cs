// Stand-in for DOTween's DG.Tweening.DOTween: the running tweens, stepped once per host frame with
// the frame's scaled time.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.Step(deltaTime)) tweens.Remove(tween);
            }
        }

        internal static void Reset()
        {
            tweens.Clear();
        }
    }
}
