// Stand-in for UnityEngine.Audio.AudioMixer, a service: it keeps its groups and the values of its
// exposed parameters. No sound is mixed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>A mixer asset with these groups and exposed parameters (the asset's data).</summary>
        public AudioMixer(string[] groupNames, string[] exposedParameters)
        {
            foreach (var groupName in groupNames)
            {
                groups.Add(new AudioMixerGroup { name = groupName });
            }
            foreach (var parameter in exposedParameters) parameters[parameter] = 0f;
        }

        /// <summary>The groups whose name contains the given path, as Unity matches sub-paths.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.Where(g => g.name.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name)) return false;
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
