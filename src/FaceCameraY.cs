/*
 * Turns this object each frame to face the main camera around the vertical axis only. Zeroing the
 * direction's y keeps the object upright.
 */
using UnityEngine;

public class FaceCameraY : MonoBehaviour {
	
	private Transform myTransform;
	private Transform cam;
	
	void Awake() {
		myTransform = transform;
		cam = Camera.main.transform;
	}
	
	void Update() {
		
		if (cam != null) {
			Vector3 direction = cam.position - transform.position;
			direction.y = 0;
			Quaternion rotation = Quaternion.LookRotation(direction);
			transform.rotation = rotation;
		}
	}
}
