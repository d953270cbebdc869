// Stand-in for Curvy's FluffyUnderware.Curvy.Controllers.SplineController: moves its transform
// along its spline at Speed world units a second, Position being the distance from the start. On
// an open spline it stops at the end and raises OnEndReached; on a closed one it goes round.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        public float Speed;
        public float InitialPosition;
        public float Position;
        public CurvySplineMoveEvent OnEndReached = new CurvySplineMoveEvent();

        public bool IsInitialized { get; private set; }

        public void Prepare()
        {
            IsInitialized = Spline != null;
            Position = InitialPosition;
        }

        void Update()
        {
            if (Spline == null)
            {
                return;
            }
            if (!IsInitialized)
            {
                Prepare();
            }

            float length = Spline.Length;
            float before = Position;
            Position += Speed * Time.deltaTime;
            if (Spline.Closed && length > 0f)
            {
                Position = ((Position % length) + length) % length;
            }
            else
            {
                Position = Mathf.Clamp(Position, 0f, length);
            }
            transform.position = Spline.PositionAt(Position);

            if (!Spline.Closed && before < length && Position >= length)
            {
                OnEndReached.Invoke(new CurvySplineMoveEventArgs());
            }
        }
    }
}
