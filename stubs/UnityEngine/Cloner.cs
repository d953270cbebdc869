// The copying behind Object.Instantiate: a GameObject is copied with its children and components;
// serialized field values (public or [SerializeField]) are copied, references into the copied
// hierarchy point at the copies; then Awake and OnEnable run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Clone keys each source object to its copy in one reference map. It builds the hierarchy and
    /// components first, then copies their fields through CopyValue, so references into the
    /// hierarchy resolve to the copies. The Skip marker leaves a field as the copy already has it.
    /// </summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        public static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (sourceObject == null)
            {
                var copy = original.CloneRaw();
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var root = CopyHierarchy(sourceObject, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            root.name = sourceObject.name + "(Clone)";
            if (parent != null)
            {
                root.transform.Attach(parent);
                root.MoveToScene(parent.gameObject.scene);
                // With a parent but no position, the copy takes the source's world position and
                // rotation. Unity's Instantiate does that only when asked to stay in world space;
                // by default it keeps the local values under the new parent.
                if (position == null)
                {
                    root.transform.position = sourceObject.transform.position;
                    root.transform.rotation = sourceObject.transform.rotation;
                }
            }
            if (position != null) root.transform.position = position.Value;
            if (rotation != null) root.transform.rotation = rotation.Value;
            if (root.activeInHierarchy) root.Activate();
            return (Object)map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            foreach (var component in source.Components())
            {
                map[component] = copy.AddComponentRaw(component.GetType());
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var child in source.transform.Children())
            {
                CopyHierarchy(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) continue;
                    var value = CopyValue(field.GetValue(source), field.FieldType, map, 0);
                    if (value != Skip) field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// As the engine's serializer does for a new component or asset: a serialized field that is
        /// null gets an empty string, array or list, or a new instance of its serializable class.
        /// </summary>
        public static void FillDefaults(object target, int depth = 0)
        {
            for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null) continue;
                    var fieldType = field.FieldType;
                    if (fieldType == typeof(string))
                    {
                        field.SetValue(target, "");
                    }
                    else if (fieldType.IsArray)
                    {
                        field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    }
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        field.SetValue(target, Activator.CreateInstance(fieldType));
                    }
                    else if (depth < 7 && fieldType.IsClass && !fieldType.IsAbstract && !typeof(Object).IsAssignableFrom(fieldType)
                        && fieldType.IsDefined(typeof(SerializableAttribute), false)
                        && fieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        var value = Activator.CreateInstance(fieldType, true);
                        FillDefaults(value, depth + 1);
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            return (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                && !field.IsNotSerialized && !field.IsInitOnly && !field.IsLiteral
                && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                && !(field.FieldType.IsArray && field.FieldType.GetArrayRank() > 1);
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            var valueType = value.GetType();
            if (valueType.IsValueType || value is string) return value;
            if (depth > 10) return Skip;
            // Arrays of arrays and lists of lists are copied element by element here, though
            // Unity's serializer does not serialize nested collections.
            if (valueType.IsArray)
            {
                var source = (Array)value;
                var elementType = valueType.GetElementType();
                var copy = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    var element = CopyValue(source.GetValue(i), elementType, map, depth + 1);
                    if (element != Skip) copy.SetValue(element, i);
                }
                return copy;
            }
            if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elementType = valueType.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(valueType);
                foreach (var item in (IList)value)
                {
                    var element = CopyValue(item, elementType, map, depth + 1);
                    copy.Add(element == Skip ? null : element);
                }
                return copy;
            }
            if (!valueType.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(valueType))
            {
                return Skip;
            }
            var result = valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(valueType, true)
                : RuntimeHelpers.GetUninitializedObject(valueType);
            for (var t = valueType; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) continue;
                    var element = CopyValue(field.GetValue(value), field.FieldType, map, depth + 1);
                    if (element != Skip) field.SetValue(result, element);
                }
            }
            return result;
        }
    }
}
