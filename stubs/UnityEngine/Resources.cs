// Stand-in for UnityEngine.Resources: assets read from Resources/<path>.* beside the game's
// assembly. .json, .txt, .xml and .bytes give a TextAsset, or a ScriptableObject when one is asked
// for or the JSON names its "$type"; .png gives a blank Texture2D or Sprite. A missing asset
// gives null.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".xml", ".bytes" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Each call builds a new object from the file, unlike Unity, which returns the same asset
        /// object when one path is loaded again.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(basePath + ".png"))
            {
                var texture = new Texture2D(1, 1) { name = Path.GetFileName(path) };
                if (typeof(Sprite).IsAssignableFrom(systemTypeInstance))
                {
                    return Sprite.Create(texture, new Rect(0, 0, 1, 1), Vector2.zero);
                }
                return texture;
            }
            string file = TextExtensions.Select(extension => basePath + extension).FirstOrDefault(File.Exists);
            if (file == null) return null;
            byte[] data = File.ReadAllBytes(file);
            Object asset = null;
            if (file.EndsWith(".json") && !typeof(TextAsset).IsAssignableFrom(systemTypeInstance))
            {
                string json = File.ReadAllText(file);
                bool typed = JObject.Parse(json)["$type"] != null;
                if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || typed)
                {
                    var type = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) ? systemTypeInstance : typeof(ScriptableObject);
                    var loaded = (ScriptableObject)JsonConvert.DeserializeObject(json, type, JsonUtility.Settings);
                    loaded.Loaded();
                    asset = loaded;
                }
            }
            if (asset == null)
            {
                asset = new TextAsset(data);
            }
            asset.name = Path.GetFileName(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Empty here; Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
