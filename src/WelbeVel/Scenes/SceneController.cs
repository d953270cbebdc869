/*
 * Lets callers start the menu or the game scene set by name. The settings asset and its scene
 * loader are fetched on Awake and OnEnable. Before the scene work runs, OnStartLoading fires.
 */
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.Scenes
{
    public class SceneController : MonoBehaviour
    {
        private SceneControllerSettings _settings;
        private ISceneLoader _sceneLoader;
        private AsyncOperation _async;

        public UnityEvent OnStartLoading;
        public UnityEvent OnEndLoading;

        #region Public Methods

        public void LoadCurrentMission()
        {
            var loadInfo = _settings.GetSceneLoadInfoByName(SceneControllerSettings.GameDefault);
            Load(loadInfo);
        }

        public void LoadMenu()
        {
            var loadInfo = _settings.GetSceneLoadInfoByName(SceneControllerSettings.MenuDefault);
            Load(loadInfo);
        }

        #endregion Public Methods

        #region Unity Methods

        private void Awake()
        {
            Setup();
        }

        private void OnEnable()
        {
            Setup();
        }

        #endregion Unity Methods

        #region Private Methods

        /// <summary>
        /// The settings asset is loaded from Resources only once and then cached. The loader
        /// reference is re-read on every call.
        /// </summary>
        private void Setup()
        {
            if (_settings == null)
            {
                _settings = WelbeVel.Scenes.SceneControllerSettings.GetSettings();
            }

            _sceneLoader = _settings.SceneLoader;
        }

        /// <summary>
        /// A null info means the name was not found in the settings list, so this throws before
        /// OnStartLoading fires.
        /// </summary>
        private void Load(ISceneLoadInfo info)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("info");
            }

            StartLoading();
            info.Load(_sceneLoader);
        }

        private void StartLoading()
        {
            // Skips the invoke when no event object is assigned.
            if (OnStartLoading != null)
            {
                OnStartLoading.Invoke();
            }
        }

        private void EndLoading()
        {
            if (OnEndLoading != null)
            {
                OnEndLoading.Invoke();
            }
        }

        #endregion Private Methods
    }
}
