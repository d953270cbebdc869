/*
 * Scrolls the texture on each listed renderer in step with the parent rigidbody's forward speed.
 * It also fades a sand blend in or out, depending on whether any listed wheel has the sand physic
 * material.
 */
using UnityEngine;

public class TrackMovement : MonoBehaviour {
    Rigidbody rb;
    Transform rbTransform;
	public MeshRenderer[] mr;
    float yInit;
    float xCurrent;
    public Wheel[] wheels;
    public PhysicMaterial sandPickupMaterial;
    bool sandPickup;
    [Range(0, 1)]
    public float sandPickupCurrent;
    public float sandPickupSpeed;
    public float scrollSpeed = 1;
    
	void Start () {
        rb = GetComponentInParent<Rigidbody>();
        rbTransform = rb.transform;
        // Only the first renderer's vertical offset is read, and it is applied to all of them, so
        // mr needs at least one entry.
        yInit = mr [0].material.mainTextureOffset.y;
        sandPickupCurrent = 0;
	}

	void Update () {
        var forwardSpeed = rbTransform.InverseTransformDirection(rb.velocity).z;
        // The sign is negated so that driving forward scrolls the texture backward. The offset
        // keeps accumulating without wrapping.
        xCurrent += -forwardSpeed * scrollSpeed * Time.deltaTime;
        sandPickup = false;
        for (int i = 0; i < wheels.Length; i++)
        {
            // One wheel on sand is enough to switch into the rising branch.
            if(wheels[i].physicMaterial == sandPickupMaterial)
            {
                sandPickup = true;
            }
        }
        if(sandPickup)
        {
            // On sand the blend rises with speed either way: speed 2 and sandPickupSpeed 0.5 fill
            // it in 1 s. Off sand it falls toward 0 at the same rate.
            sandPickupCurrent += Mathf.Abs(forwardSpeed) * sandPickupSpeed * Time.deltaTime;
            sandPickupCurrent = Mathf.Min(1, sandPickupCurrent);
        }
        else
        {
            sandPickupCurrent -= Mathf.Abs(forwardSpeed) * sandPickupSpeed * Time.deltaTime;
            sandPickupCurrent = Mathf.Max(0, sandPickupCurrent);
        }

		foreach (MeshRenderer renderer in mr) {
			// Only the horizontal offset changes; the vertical offset stays fixed at its starting
			// value.
			renderer.material.mainTextureOffset = new Vector2 (xCurrent, yInit);
			renderer.material.SetFloat ("_Blend", sandPickupCurrent);
    }
	}	
}
