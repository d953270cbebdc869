/*
 * Holds scene setup as an asset loaded from Resources. It keeps a named list of load entries and a
 * list that groups SceneInfo assets under a SceneType. Lookups match by string, either an entry's
 * Name or the Type string of a SceneType. Misses return null or NullSceneInfo, while missing lists
 * throw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    [CreateAssetMenu(fileName = "SceneControllerSettings", menuName = "WelbeVel/Scenes/SceneControllerSettings")]
    public class SceneControllerSettings : ScriptableObject
    {
        public const string NullName = "Null_Name";
        public const string NullSceneName = "Null_Scene";
        public const string Default = "Default";
        public const string MenuDefault = "Menu";
        public const string GameDefault = "Game";

        public SceneInfo NullSceneInfo;

        [SerializeField]
        private List<SceneLoadInfoAbstract> _sceneLoadInfos = new List<SceneLoadInfoAbstract>();

        /// <summary>
        /// This field is not serialized, so each loaded instance creates its own SceneLoader.
        /// </summary>
        private ISceneLoader _sceneLoader = new SceneLoader();

        [SerializeField]
        private string _missionTypeName = "Mission";

        [SerializeField]
        private List<SceneInfoList> _sceneInfoList = new List<SceneInfoList>();

        #region Public Properties

        public List<SceneInfoList> SceneInfoList { get { return _sceneInfoList; } }

        public string MissionTypeName { get { return _missionTypeName; } }

        public ISceneLoader SceneLoader { get { return _sceneLoader; } }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns the first entry whose Name equals the given name, or null if none matches.
        /// </summary>
        public ISceneLoadInfo GetSceneLoadInfoByName(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }

            if (_sceneLoadInfos == null)
            {
                throw new System.NullReferenceException("_sceneLoadInfos");
            }

            foreach (var info in _sceneLoadInfos)
            {
                if (info.Name == name)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// An exact name match wins. With the Default name, a non-null first entry is taken.
        /// Example: entries "Intro" and "Level2" asked for "Level2" return the second; asked for
        /// Default, they return "Intro". When nothing matches, NullSceneInfo comes back.
        /// </summary>
        public SceneInfo GetSceneInfoByType(SceneType type, string name = Default)
        {
            if (type == null)
            {
                throw new System.ArgumentNullException("type");
            }

            var sceneInfos = GetSceneInfosByType(type);

            // A type with no group, or a group with no entries, throws instead of falling back to
            // NullSceneInfo.
            if (sceneInfos == null || sceneInfos.Length == 0)
            {
                throw new System.NullReferenceException("sceneInfos");
            }

            for (int i = 0; i < sceneInfos.Length; i++)
            {
                var sceneInfo = sceneInfos[i];

                if (sceneInfo != null)
                {
                    if (sceneInfo.Name == name)
                    {
                        return sceneInfo;
                    }

                    if (name == Default && i == 0)
                    {
                        return sceneInfo;
                    }
                }
            }

            return NullSceneInfo;
        }

        /// <summary>
        /// Despite its name, this compares against each group's SceneType.Type string and not the
        /// SceneInfo names. The returned array is a fresh copy of the group's list.
        /// </summary>
        public SceneInfo[] GetSceneInfoByName(string name)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }

            if (_sceneInfoList == null)
            {
                throw new System.NullReferenceException("_sceneInfoList");
            }

            foreach (var loadInfo in _sceneInfoList)
            {
                if (loadInfo.SceneType != null && loadInfo.SceneType.Type == name && loadInfo.SceneInfos != null)
                {
                    return loadInfo.SceneInfos.ToArray();
                }
            }

            return null;
        }

        /// <summary>
        /// Types are compared by their Type string, so two different SceneType assets with the same
        /// string find the same group. Only the first matching group is used.
        /// </summary>
        public SceneInfo[] GetSceneInfosByType(SceneType type)
        {
            if (type == null)
            {
                throw new System.ArgumentNullException("type");
            }

            if (_sceneInfoList == null)
            {
                throw new System.NullReferenceException("_sceneInfoList");
            }

            foreach (var info in _sceneInfoList)
            {
                if (info.SceneType != null && info.SceneType.Type == type.Type && info.SceneInfos != null)
                {
                    return info.SceneInfos.ToArray();
                }
            }

            return null;
        }

        /// <summary>
        /// Resources.Load returns null when no asset named SceneControllerSettings is found under a
        /// Resources folder.
        /// </summary>
        public static SceneControllerSettings GetSettings()
        {
            return Resources.Load<SceneControllerSettings>("SceneControllerSettings");
        }

        #endregion Public Methods
    }
}
