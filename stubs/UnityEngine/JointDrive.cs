// Stand-in for UnityEngine.JointDrive: a joint drive's spring and force limit.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct JointDrive
    {
        [SerializeField] private float m_PositionSpring;
        [SerializeField] private float m_MaximumForce;

        public float positionSpring { get { return m_PositionSpring; } set { m_PositionSpring = value; } }

        public float maximumForce { get { return m_MaximumForce; } set { m_MaximumForce = value; } }
    }
}
