/*
 * A ScriptableObject describing one scene. It holds its category, lookup name, build scene name,
 * load mode, reload policy and a loaded flag that changes at runtime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    [CreateAssetMenu(fileName = "SceneInfo", menuName = "WelbeVel/Scenes/SceneInfo")]
    public class SceneInfo : ScriptableObject
    {
        [SerializeField]
        private SceneType _sceneType;

        [SerializeField]
        private string _name;

        [SerializeField]
        private string _sceneName;

        [SerializeField]
        private LoadSceneMode _loadMode;

        [SerializeField]
        private bool _shouldReload;

        /// <summary>
        /// Changed at runtime through SetIsLoaded. Every holder of this asset sees the same flag,
        /// which the load entries use to skip or repeat loads.
        /// </summary>
        [SerializeField]
        private bool _isLoaded;

        #region Public Properties

        public SceneType SceneType { get { return _sceneType; } }

        public string Name { get { return _name; } }

        public string SceneName { get { return _sceneName; } }

        public LoadSceneMode LoadMode { get { return _loadMode; } }

        public bool IsLoaded { get { return _isLoaded; } }

        public bool ShouldReload { get { return _shouldReload; } }

        #endregion Public Properties

        #region Public Methods

        public void SetIsLoaded(bool isLoaded)
        {
            _isLoaded = isLoaded;
        }

        #endregion Public Methods
    }
}
