/*
 * Mirrors SceneManager's load and unload overloads, by build index or by scene name, so an
 * ISceneLoadInfo can drive whichever loader it is handed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    /// <summary>
    /// Loads and unloads scenes, in place of the static SceneManager.
    /// </summary>
    public interface ISceneLoader
    {
        void LoadScene(int sceneBuildIndex);
        void LoadScene(int sceneBuildIndex, LoadSceneMode mode);
        void LoadScene(string sceneName);
        void LoadScene(string sceneName, LoadSceneMode mode);
        /// <summary>
        /// The async overloads hand back the AsyncOperation, which callers poll or wait on to learn
        /// when the scene is ready.
        /// </summary>
        AsyncOperation LoadSceneAsync(int sceneBuildIndex);
        AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode);
        AsyncOperation LoadSceneAsync(string sceneName);
        AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode);
        bool UnloadScene(int sceneBuildIndex);
        bool UnloadScene(string sceneName);
    }
}
