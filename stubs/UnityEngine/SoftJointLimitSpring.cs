// Stand-in for UnityEngine.SoftJointLimitSpring: the spring of a joint limit.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct SoftJointLimitSpring
    {
    }
}
