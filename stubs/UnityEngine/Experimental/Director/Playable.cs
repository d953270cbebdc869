// Stand-in for the Playables of UnityEngine.Experimental.Director (Unity 5.3): a graph of
// playables, each keeping its inputs and their weights; nothing is evaluated.
using System.Collections.Generic;

namespace UnityEngine.Experimental.Director
{
    public class Playable
    {
        private readonly List<Playable> inputs = new List<Playable>();
        private readonly List<float> weights = new List<float>();

        public int AddInput(Playable source)
        {
            inputs.Add(source);
            weights.Add(0f);
            return inputs.Count - 1;
        }

        public Playable GetInput(int inputPort)
        {
            return inputs[inputPort];
        }

        /// <summary>False, with nothing set, for an index that has no input.</summary>
        public bool SetInputWeight(int inputIndex, float weight)
        {
            if (inputIndex < 0 || inputIndex >= weights.Count) return false;
            weights[inputIndex] = weight;
            return true;
        }

        public float GetInputWeight(int inputIndex)
        {
            return weights[inputIndex];
        }
    }

    public class AnimationPlayable : Playable
    {
    }

    public class AnimationMixerPlayable : AnimationPlayable
    {
    }

    public class AnimationClipPlayable : AnimationPlayable
    {
        public AnimationClipPlayable(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }
    }
}
