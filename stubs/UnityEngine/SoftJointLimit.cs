// Stand-in for UnityEngine.SoftJointLimit: a joint limit's values.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct SoftJointLimit
    {
        [SerializeField] private float m_Limit;
        [SerializeField] private float m_Bounciness;

        public float limit { get { return m_Limit; } set { m_Limit = value; } }

        public float bounciness { get { return m_Bounciness; } set { m_Bounciness = value; } }
    }
}
