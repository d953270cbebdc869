/*
 * Pushes a rigidbody back toward upright on each physics step by checking its Z and X Euler angles
 * separately. Near upside down, it pushes along the world X axis at a point offset units above the
 * origin. Tilted past minAngle, it pushes up at that same point with a force that grows with the
 * tilt.
 */
using UnityEngine;

public class SelfRighting : MonoBehaviour
{
    public float force = 5;
    public float offset = 1;
    /// <summary>
    /// All three angles are in degrees and are compared against Euler angles in the 0..360 range.
    /// </summary>
    private float minAngle = 40;
    private float maxForceAngle = 90;
    private float upsideDownAngle = 170;

    private Vector3 currentAngle;
    private Rigidbody body;

    void Start()
    {
        // Expects a Rigidbody on the same object, since FixedUpdate uses it on every step.
        body = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        currentAngle = transform.eulerAngles;
        // The upside-down band lies strictly between 170 and 190 degrees.
        if (currentAngle.z > upsideDownAngle && currentAngle.z < (360 - upsideDownAngle))
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            body.AddForceAtPosition(force * Vector3.right, forcePos);
        }
        else if (currentAngle.z > minAngle && currentAngle.z <= 180)
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            // Scales from 0 at 40 degrees to the full force at 90, with no clamp above that; for
            // example, 130 degrees gives 1.8 times force.
            float realforce = force * ((currentAngle.z - minAngle) / (maxForceAngle - minAngle));
            body.AddForceAtPosition(realforce * Vector3.up, forcePos);
        }
        else if(currentAngle.z < (360 - minAngle) && currentAngle.z > 180)
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            // This is the mirrored side; for example, 300 degrees gives (360 - 300 - 40) / 50 =
            // 0.4 times force.
            float realforce = force * ((360 - currentAngle.z - minAngle) / (maxForceAngle - minAngle));
            body.AddForceAtPosition(realforce * Vector3.up, forcePos);
        }

        currentAngle = transform.eulerAngles;
        if (currentAngle.x > upsideDownAngle && currentAngle.x < (360 - upsideDownAngle))
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            body.AddForceAtPosition(force * Vector3.right, forcePos);
        }
        else if (currentAngle.x > minAngle && currentAngle.x <= 180)
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            float realforce = force * ((currentAngle.x - minAngle) / (maxForceAngle - minAngle));
            body.AddForceAtPosition(realforce * Vector3.up, forcePos);
        }
        else if (currentAngle.x < (360 - minAngle) && currentAngle.x > 180)
        {
            Vector3 forcePos = transform.TransformPoint(offset * Vector3.up);
            float realforce = force * ((360 - currentAngle.x - minAngle) / (maxForceAngle - minAngle));
            body.AddForceAtPosition(realforce * Vector3.up, forcePos);
        }
    }    
}
