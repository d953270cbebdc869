// Stand-in for UnityEngine.RigidbodyConstraints: the motions a Rigidbody freezes, as flags.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionZ = 8,
    }
}
