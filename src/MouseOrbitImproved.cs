using UnityEngine;

/// <summary>
/// Camera orbit: keeps the camera distance (held within distanceMin..distanceMax) behind the
/// target plus offset along the way it faces, so turning the camera orbits it round the target.
/// </summary>
public class MouseOrbitImproved : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    public float distance = 5.0f;
    public float distanceMin = .5f;
    public float distanceMax = 15f;

    void LateUpdate()
    {
        if (target)
        {
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position + offset;
        }
    }
}
