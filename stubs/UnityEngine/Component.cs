// Stand-ins for UnityEngine.Component, Behaviour and MonoBehaviour: components that live on a
// GameObject and receive the engine's messages through Stubs.Host.
using System.Collections;
using Stubs;

namespace UnityEngine
{
    /// <summary>
    /// Each component reaches its GameObject through gameObjectOf, so name, tag, transform and
    /// lookups go there. Wake sends Awake once, and changing enabled on an active object sends
    /// OnEnable or OnDisable.
    /// </summary>
    public class Component : Object
    {
        internal GameObject gameObjectOf;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return gameObjectOf; }
        }

        public Transform transform
        {
            get { return gameObjectOf.transform; }
        }

        public override string name
        {
            get { return gameObjectOf.name; }
            set { gameObjectOf.name = value; }
        }

        public string tag
        {
            get { return gameObjectOf.tag; }
            set { gameObjectOf.tag = value; }
        }

        internal void Wake()
        {
            if (awoken || destroyed) return;
            awoken = true;
            var behaviour = this as MonoBehaviour;
            if (behaviour != null)
            {
                Host.Send(behaviour, "Awake");
            }
        }

        public T GetComponent<T>()
        {
            return gameObjectOf.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObjectOf.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObjectOf.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObjectOf.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObjectOf.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObjectOf.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var mono = this as MonoBehaviour;
                if (mono == null || destroyed || !gameObject.activeInHierarchy) return;
                Wake();
                Host.Send(mono, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.StopCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutine(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Host.CancelInvoke(this, methodName);
        }
    }
}
