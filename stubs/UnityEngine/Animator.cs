// Stand-in for UnityEngine.Animator, with no animation playback: it keeps, per layer, the state
// played with its normalized time and the layer weight, and the playable it was given.
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    public class Animator : Behaviour
    {
        [SerializeField] private int m_LayerCount = 1;

        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
        private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public int layerCount
        {
            get { return m_LayerCount; }
        }

        public Playable playable { get; private set; }

        /// <summary>An empty state name keeps the layer's current state and sets its time.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var state = GetCurrentAnimatorStateInfo(layer);
            if (!string.IsNullOrEmpty(stateName)) state.name = stateName;
            state.normalizedTime = normalizedTime;
            states[layer] = state;
        }

        public void Play(Playable playable)
        {
            this.playable = playable;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo state;
            states.TryGetValue(layerIndex, out state);
            return state;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            weights[layerIndex] = weight;
        }

        /// <summary>The base layer weighs 1 until set.</summary>
        public float GetLayerWeight(int layerIndex)
        {
            float weight;
            return weights.TryGetValue(layerIndex, out weight) ? weight : (layerIndex == 0 ? 1f : 0f);
        }
    }
}
