/*
 * A named category for scenes. The settings lookups compare its Type string by value, and
 * "Mission" is treated specially.
 */
using UnityEngine;

namespace WelbeVel.Scenes
{
    [CreateAssetMenu(fileName = "SceneType", menuName = "WelbeVel/Scenes/SceneType")]
    public class SceneType : ScriptableObject
    {
        [SerializeField]
        private string _type;

        public string Type { get { return _type; } }
    }
}
