// Stand-in for UnityEngine.PropertyAttribute: the base of attributes that pick a field's
// inspector drawer. Nothing is drawn.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
