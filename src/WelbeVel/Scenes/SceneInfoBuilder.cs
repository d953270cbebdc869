/*
 * Holds no state or behaviour and declares only a parameterless constructor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    public class SceneInfoBuilder 
    {
		public SceneInfoBuilder() { }
    }
}
