// Stand-in for UnityEngine.GameObject: components, activation and messages as the engine runs
// them. A new GameObject joins the active scene.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        internal Scene sceneOf;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            tag = "Untagged";
            sceneOf = SceneManager.GetActiveScene();
            Host.Register(this);
            if (withTransform)
            {
                AddComponentRaw(typeof(Transform));
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public string tag { get; set; }

        public int layer { get; set; }

        public Scene scene
        {
            get { return sceneOf; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            bool isActive = activeInHierarchy;
            if (wasActive == isActive) return;
            if (isActive)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }

        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        internal void Activate()
        {
            foreach (var component in components.ToArray())
            {
                component.Wake();
            }
            foreach (var component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.enabled && !component.destroyed)
                {
                    Host.Send(behaviour, "OnEnable");
                }
            }
            foreach (var child in transform.Children())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            foreach (var component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.enabled && component.awoken)
                {
                    Host.Send(behaviour, "OnDisable");
                }
                var mono = component as MonoBehaviour;
                if (mono != null) mono.StopAllCoroutines();
            }
            foreach (var child in transform.Children())
            {
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            }
        }

        internal IEnumerable<Component> Components()
        {
            return components.ToArray();
        }

        internal void MoveToScene(Scene target)
        {
            sceneOf = target;
            foreach (var child in transform.Children())
            {
                child.gameObject.MoveToScene(target);
            }
        }

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        internal Component AddComponentRaw(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Cloner.FillDefaults(component);
            component.gameObjectOf = this;
            var old = components.Count > 0 ? components[0] as Transform : null;
            if (old != null && component is Transform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                var parent = old.parent;
                old.DetachFromParent();
                components[0] = component;
                if (parent != null) ((Transform)component).Attach(parent);
                return component;
            }
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            var component = AddComponentRaw(componentType);
            if (activeInHierarchy)
            {
                component.Wake();
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.enabled && !component.destroyed)
                {
                    Host.Send(behaviour, "OnEnable");
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (var child in transform.Children())
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var current = transform; current != null; current = current.parent)
            {
                if (!current.gameObject.activeInHierarchy) continue;
                var component = current.gameObject.GetComponent(typeof(T));
                if (component != null) return (T)(object)component;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && !component.destroyed)
                {
                    Host.Send(behaviour, methodName, value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Objects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }
    }
}
