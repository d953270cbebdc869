/*
 * The base for named load entries. Name is the key matched by
 * SceneControllerSettings.GetSceneLoadInfoByName.
 */
using UnityEngine;

namespace WelbeVel.Scenes
{
    public abstract class SceneLoadInfoAbstract : ScriptableObject, ISceneLoadInfo
    {
        [SerializeField]
        private string _name;

        #region Public Properties

        public string Name { get { return _name; } }

        #endregion Public Properties

        #region Public Methods

        public abstract void Load(ISceneLoader sceneLoader);

        public abstract void UnLoad(ISceneLoader sceneLoader);

        #endregion Public Methods
    }
}
