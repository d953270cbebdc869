// Stand-in for UnityEngine.SceneManagement: scenes of the build list (Stubs.Host.BuildScenes).
// Loading a scene destroys what is not DontDestroyOnLoad, makes the scene active and raises
// sceneLoaded, in whose handler the host builds the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        private readonly int handle;

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }

        public bool IsValid()
        {
            return handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            var self = this;
            return Host.Objects().Where(go => go.scene == self && go.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return lhs.handle == rhs.handle;
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return lhs.handle != rhs.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene && this == (Scene)other;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> loaded = new List<Scene>();
        private static int nextHandle;
        private static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            if (!active.IsValid())
            {
                active = NewScene(Host.BuildScenes.Count > 0 ? 0 : -1);
                loaded.Add(active);
            }
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The scene loads at once, within this call; Unity's LoadScene finishes loading only
            // in the next frame.
            Load(IndexOf(sceneName), mode);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Load(Checked(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            int index = IndexOf(sceneName);
            return Host.AddOperation(new AsyncOperation(() => Load(index, mode)));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            int index = Checked(sceneBuildIndex);
            return Host.AddOperation(new AsyncOperation(() => Load(index, mode)));
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName)
        {
            // Any loaded scene, even the only one, can be unloaded here; Unity refuses to unload
            // the last loaded scene.
            return Unload(loaded.FirstOrDefault(scene => scene.name == sceneName));
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(int sceneBuildIndex)
        {
            return Unload(loaded.FirstOrDefault(scene => scene.buildIndex == sceneBuildIndex));
        }

        private static bool Unload(Scene scene)
        {
            if (!scene.IsValid()) return false;
            foreach (var root in scene.GetRootGameObjects())
            {
                Host.DestroyNow(root);
            }
            loaded.Remove(scene);
            if (active == scene && loaded.Count > 0) active = loaded[0];
            return true;
        }

        private static int IndexOf(string sceneName)
        {
            int index = Host.BuildScenes.IndexOf(sceneName);
            if (index < 0)
            {
                // Throws here, while Unity logs this as an error and loads nothing.
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return index;
        }

        private static int Checked(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.BuildScenes.Count)
            {
                // Likewise an exception here where Unity logs an error.
                throw new ArgumentException("Cannot load scene: Invalid scene build index " + sceneBuildIndex + ".");
            }
            return sceneBuildIndex;
        }

        private static Scene NewScene(int buildIndex)
        {
            return new Scene(++nextHandle, buildIndex < 0 ? "" : Host.BuildScenes[buildIndex], buildIndex);
        }

        private static void Load(int buildIndex, LoadSceneMode mode)
        {
            var scene = NewScene(buildIndex);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var previous in loaded.ToArray())
                {
                    Unload(previous);
                }
                loaded.Clear();
                active = scene;
            }
            loaded.Add(scene);
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, mode);
            }
        }

        internal static void Reset()
        {
            loaded.Clear();
            active = default(Scene);
            sceneLoaded = null;
        }
    }
}
