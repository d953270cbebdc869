// Stand-in for DOTween's DG.Tweening.Tween and Tweener: a value moved from its start to its end
// over a duration, with loops and an ease, stepped on the host's frames (Stubs.Host.Frame).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal Func<bool> targetAlive;

        /// <summary>Advances the tween; returns false once it has ended or its target is gone.</summary>
        internal bool Step(float deltaTime)
        {
            if (!targetAlive()) return false;
            elapsed += deltaTime;
            int loop = duration > 0f ? (int)(elapsed / duration) : loops;
            bool complete = loops >= 0 && loop >= loops;
            float position = complete ? duration : elapsed - loop * duration;
            bool backwards = loopType == LoopType.Yoyo && (complete ? loops - 1 : loop) % 2 == 1;
            float t = duration > 0f ? position / duration : 1f;
            Apply(Evaluate(backwards ? 1f - t : t));
            return !complete;
        }

        internal abstract void Apply(float t);

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default: return t * (2f - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action<float> setter;

        internal override void Apply(float t)
        {
            setter(t);
        }
    }
}
