/*
 * Implements ISceneLoader by passing each call straight to Unity's SceneManager. Each overload
 * takes either a build index or a scene name, with an optional LoadSceneMode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.Scenes
{
    public class SceneLoader : ISceneLoader 
    {
		public SceneLoader() { }
		
		/// <summary>
		/// With no mode given, Unity loads in Single mode and closes the scenes already open.
		/// </summary>
		public void LoadScene(int sceneBuildIndex)
		{
			SceneManager.LoadScene(sceneBuildIndex);
		}
		
		public void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneBuildIndex, mode);
		}
		
		public void LoadScene(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}
		
		public void LoadScene(string sceneName, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneName, mode);
		}
		
		/// <summary>
		/// The returned AsyncOperation reports the progress and completion of the background load.
		/// </summary>
		public AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			return SceneManager.LoadSceneAsync(sceneBuildIndex);
		}
		
		public AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			return SceneManager.LoadSceneAsync(sceneBuildIndex, mode);
		}
		
		public AsyncOperation LoadSceneAsync(string sceneName)
		{
			return SceneManager.LoadSceneAsync(sceneName);
		}
		
		public AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return SceneManager.LoadSceneAsync(sceneName, mode);
		}
		
		/// <summary>
		/// Returns the bool Unity gives for whether the unload succeeded.
		/// </summary>
		public bool UnloadScene(int sceneBuildIndex)
		{
			return SceneManager.UnloadScene(sceneBuildIndex);
		}
		
		public bool UnloadScene(string sceneName)
		{
			return SceneManager.UnloadScene(sceneName);
		}
    }
}
