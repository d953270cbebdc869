using UnityEngine;

public class PinchZoom : MonoBehaviour
{

    [SerializeField] private float _orthoZoomMin;
    
	private Camera _camera;

	[SerializeField, Header("Perspective")] private float _perspectiveZoomSpeed      = 0.5f;
	[SerializeField] private float _perspectiveZoomMin        = 30;
	[SerializeField] private float _perspectiveZoomMax        = 90;

	[SerializeField, Header("Ortho")] private float _orthoZoomSpeed          = 0.5f;
	[SerializeField] private float _orthoZoomMax             = 0.1f;
	
	void Awake ()
	{
        if (_camera == null)
            _camera = GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (_camera == null)
            return;

        // If there are two touches on the device...
        if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne  = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos  = touchOne.position  - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevMag    = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float currentMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float diffMag     = prevMag - currentMag;

			if (_camera.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				_camera.orthographicSize += diffMag * _orthoZoomSpeed;

				// Make sure the orthographic size never drops below zero.
				_camera.orthographicSize = Mathf.Max(_camera.orthographicSize, _orthoZoomMin, _orthoZoomMax);
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				_camera.fieldOfView += diffMag * _perspectiveZoomSpeed;

				// Clamp the field of view between the zoom limits.
				_camera.fieldOfView = Mathf.Clamp(_camera.fieldOfView, _perspectiveZoomMin, _perspectiveZoomMax);
			}
		}
	}
}
