/*
 * A load entry wrapping a single SceneInfo. It passes the scene's name and mode, or just its name,
 * to the given loader and then updates the loaded flag.
 */
using UnityEngine;

namespace WelbeVel.Scenes
{
    [CreateAssetMenu(fileName = "SceneLoadInfo", menuName = "WelbeVel/Scenes/SceneLoadInfo")]
    public class SceneLoadInfo : SceneLoadInfoAbstract, ISceneLoadInfo
    {
        [SerializeField]
        private SceneInfo _sceneInfo;

        #region Public Properties

        public SceneInfo SceneInfo { get { return _sceneInfo; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Loads even when IsLoaded is already true. The flag is set only after the loader call
        /// returns, so a throwing loader leaves it unchanged.
        /// </summary>
        public override void Load(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new System.ArgumentNullException("sceneLoader");
            }

            if (_sceneInfo == null)
            {
                throw new System.NullReferenceException("_sceneInfo");
            }

            sceneLoader.LoadScene(_sceneInfo.SceneName, _sceneInfo.LoadMode);
            _sceneInfo.SetIsLoaded(true);
        }

        /// <summary>
        /// Clears the flag after the loader is asked to unload the scene.
        /// </summary>
        public override void UnLoad(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new System.ArgumentNullException("sceneLoader");
            }

            if (_sceneInfo == null)
            {
                throw new System.NullReferenceException("_sceneInfo");
            }

            sceneLoader.UnloadScene(_sceneInfo.SceneName);
            _sceneInfo.SetIsLoaded(false);
        }

        #endregion Public Methods
    }
}
