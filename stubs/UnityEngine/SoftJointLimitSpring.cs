// Stand-in for UnityEngine.SoftJointLimitSpring: the spring of a joint limit.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct SoftJointLimitSpring
    {
        [SerializeField] private float m_Spring;
        [SerializeField] private float m_Damper;

        public float spring { get { return m_Spring; } set { m_Spring = value; } }

        public float damper { get { return m_Damper; } set { m_Damper = value; } }
    }
}
