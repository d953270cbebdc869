/*
 * Turns this object every frame so its forward axis points at the main camera, whose transform is
 * cached once in Awake.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {
	
	private Transform myTransform;
	private Transform cam;
	
	void Awake() {
		myTransform = transform;
		cam = Camera.main.transform;
	}
	
	void Update() {
		
		if (cam != null) {
			myTransform.LookAt(cam);
		}
	}
}
