// Stand-in for UnityEngine.Transform: the hierarchy with local and world position, rotation and
// scale, computed for real.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentOf;

        private Vector3 localPositionOf = Vector3.zero;
        private Quaternion localRotationOf = Quaternion.identity;
        private Vector3 localScaleOf = Vector3.one;

        protected Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPositionOf; }
            set { localPositionOf = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationOf; }
            set { localRotationOf = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleOf; }
            set { localScaleOf = value; }
        }

        public Vector3 position
        {
            get { return parentOf == null ? localPositionOf : parentOf.localToWorldMatrix.MultiplyPoint3x4(localPositionOf); }
            set { localPositionOf = parentOf == null ? value : parentOf.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentOf == null ? localRotationOf : parentOf.rotation * localRotationOf; }
            set { localRotationOf = parentOf == null ? value : Quaternion.Inverse(parentOf.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationOf.eulerAngles; }
            set { localRotationOf = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Scales multiply axis by axis, ignoring rotation; Unity derives lossyScale from the
            // world matrix, so it differs when a child is rotated under a non-uniformly scaled
            // parent.
            get { return parentOf == null ? localScaleOf : Vector3.Scale(parentOf.lossyScale, localScaleOf); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(localPositionOf, localRotationOf, localScaleOf);
                return parentOf == null ? local : parentOf.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Transform parent
        {
            get { return parentOf; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentOf == null ? this : parentOf.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from the list here, where
            // Unity throws a UnityException.
            return children[index];
        }

        internal IEnumerable<Transform> Children()
        {
            return children.ToArray();
        }

        /// <summary>
        /// Enumerates a copy of the children, so detaching children inside a foreach still visits
        /// each one; Unity's enumerator reads by index from the live list and can skip them.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return Children().GetEnumerator();
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (var part in n.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// No check stops this transform, or one of its descendants, from being made its parent;
        /// Unity refuses such a parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentOf != null) parentOf.children.Remove(this);
            parentOf = p;
            if (p != null)
            {
                p.children.Add(this);
                gameObject.MoveToScene(p.gameObject.scene);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = p == null ? Vector3.one : p.lossyScale;
                localScaleOf = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) gameObject.Deactivate();
            if (!wasActive && isActive) gameObject.Activate();
        }

        internal void Attach(Transform p)
        {
            parentOf = p;
            p.children.Add(this);
        }

        internal void DetachFromParent()
        {
            if (parentOf != null) parentOf.children.Remove(this);
            parentOf = null;
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? value : value / by;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return localToWorldMatrix.MultiplyPoint3x4(point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(point);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > Vector3.kEpsilon)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }
    }
}
