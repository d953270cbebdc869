/*
 * Each frame, copies the target's world rotation. It also lowers this object's local height from
 * its starting value by how far suspensionReference sits above the target.
 */
using UnityEngine;

public class FollowWheelRotation : MonoBehaviour
{
    public Transform target;
    public Transform suspensionReference;
    
    private float initY;
    
    void Start ()
    {
        initY = transform.localPosition.y;

        transform.rotation = target.rotation;
        transform.localPosition = new Vector3(transform.localPosition.x, initY - GetSuspensionTravel(), transform.localPosition.z);
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.rotation = target.rotation;
        transform.localPosition = new Vector3(transform.localPosition.x, initY - GetSuspensionTravel(), transform.localPosition.z);
	}

	private float GetSuspensionTravel()
    {
		Vector3 p = suspensionReference.transform.position;
        // Example: a reference at y 1.2 and a target at y 1.0 give 0.2, which is subtracted from
        // the starting local height.
        return p.y - target.transform.position.y;
    }
}
