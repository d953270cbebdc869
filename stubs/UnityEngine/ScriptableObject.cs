// Stand-ins for UnityEngine.ScriptableObject and TextAsset: assets that hold data. Resources.Load
// reads them from files.
using System;
using System.Text;
using Stubs;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.FillDefaults(asset);
            asset.Loaded();
            return asset;
        }

        /// <summary>An asset that was created or loaded gets its Awake and OnEnable.</summary>
        internal void Loaded()
        {
            Host.Call(this, "Awake");
            Host.Call(this, "OnEnable");
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }
}
