// Stand-in for UnityEngine.Object: the base of engine objects. An object compares equal to null
// once it is destroyed; Destroy takes effect at the end of the frame (Stubs.Host.Frame).
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId;

        private int instanceId = ++nextInstanceId;
        private string objectName;

        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal Object CloneRaw()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = ++nextInstanceId;
            return copy;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            var otherObject = other as Object;
            if (otherObject == null && other != null && !(other is Object))
            {
                return false;
            }
            return Compare(this, otherObject);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        private static bool Compare(Object left, Object right)
        {
            bool leftNull = ReferenceEquals(left, null);
            bool rightNull = ReferenceEquals(right, null);
            if (leftNull && rightNull) return true;
            if (rightNull) return left.destroyed;
            if (leftNull) return right.destroyed;
            return ReferenceEquals(left, right);
        }

        public static bool operator ==(Object x, Object y)
        {
            return Compare(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !Compare(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !Compare(exists, null);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t <= 0f)
            {
                Host.QueueDestroy(obj);
            }
            else
            {
                Host.AddTimer(Time.time + t, () => Host.QueueDestroy(obj));
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (var component in go.Components())
                {
                    var behaviour = component as Behaviour;
                    if (type.IsInstanceOfType(component) && (behaviour == null || behaviour.enabled))
                    {
                        found.Add(component);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
