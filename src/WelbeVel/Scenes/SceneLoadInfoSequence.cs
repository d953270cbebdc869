/*
 * Loads one scene for each SceneType in an ordered list. The scenes are looked up in the settings
 * asset and recorded so a later call can unload them all. A Mission type picks the scene named
 * after the current mission's MissionName. Any other type takes its group's Default scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelbeVel.Scenes
{
    [CreateAssetMenu(fileName = "SceneSequence", menuName = "WelbeVel/Scenes/SceneSequence")]
    public class SceneLoadInfoSequence : SceneLoadInfoAbstract, ISceneLoadInfo
    {
        private SceneControllerSettings _settings;
        /// <summary>
        /// Null until the first Load, and not serialized. UnLoad needs it to be set.
        /// </summary>
        private List<SceneInfo> _loadedScenes;

        [SerializeField]
        private List<SceneType> _loadOrder = new List<SceneType>();

        #region Public Properties

        public List<SceneType> Loadorder { get { return _loadOrder; } }

        #endregion Public Properties

        #region Public Methods

        public override void Load(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new System.ArgumentNullException("sceneLoader");
            }

            // A repeated Load first unloads everything the previous call recorded.
            if (_loadedScenes != null)
            {
                UnLoad(sceneLoader);
            }

            _loadedScenes = new List<SceneInfo>();
            _settings = SceneControllerSettings.GetSettings();

            var missionData = MissionInfoHandler.CurrentMissionData;

            for (int i = 0; i < _loadOrder.Count; i++)
            {
                var sceneType = _loadOrder[i];

                SceneInfo sceneInfo = null;

                if (sceneType != null)
                {
                    // Without a name, the lookup falls back to the first scene in the group. A
                    // miss can return NullSceneInfo, which is then loaded like any other scene if
                    // it is set.
                    if (sceneType.Type != "Mission")
                    {
                        sceneInfo = _settings.GetSceneInfoByType(sceneType);
                    }

                    if (sceneType.Type == "Mission")
                    {
                        sceneInfo = _settings.GetSceneInfoByType(sceneType, missionData.MissionName);
                    }
                }

                if (sceneInfo != null)
                {
                    // An already-loaded scene is unloaded first only if it asks to be reloaded.
                    // Otherwise it is kept as it is and not loaded a second time.
                    if (sceneInfo.IsLoaded && sceneInfo.ShouldReload)
                    {
                        sceneLoader.UnloadScene(sceneInfo.SceneName);
                        sceneInfo.SetIsLoaded(false);
                    }

                    if (!sceneInfo.IsLoaded)
                    {
                        sceneLoader.LoadScene(sceneInfo.SceneName, sceneInfo.LoadMode);
                    }
                    // Scenes that were already loaded and not reloaded are still recorded, so
                    // UnLoad removes them too.
                    sceneInfo.SetIsLoaded(true);

                    if (_loadedScenes != null)
                    {
                        _loadedScenes.Add(sceneInfo);
                    }
                }
            }
        }

        public override void UnLoad(ISceneLoader sceneLoader)
        {
            if (sceneLoader == null)
            {
                throw new System.ArgumentNullException("sceneLoader");
            }

            if (_loadedScenes == null)
            {
                throw new System.NullReferenceException("_loadedScenes");
            }

            // The list is kept after unloading.
            foreach (var sceneInfo in _loadedScenes)
            {
                sceneLoader.UnloadScene(sceneInfo.SceneName);
                sceneInfo.SetIsLoaded(false);
            }
        }

        #endregion Public Methods
    }
}
