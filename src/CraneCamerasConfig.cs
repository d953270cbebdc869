/*
 * Pushes this crane's camera settings, rigidbody and camera target onto the CarCameras component
 * of the main camera, so that rig follows this vehicle.
 */
using UnityEngine;

public class CraneCamerasConfig : CarCamerasConfig
{
    public override void SetCameraData()
    {
        Camera mainCam = Camera.main;
        // Returns without effect when the scene has no main camera.
        if (!mainCam)
        {
            return;
        }

        CarCameras cCams = mainCam.GetComponent<CarCameras>();
        // A main camera without CarCameras is left unchanged.
        if (cCams != null)
        {
        	cCams.StationarySettings = StationarySettings;
			cCams.MovingSettings = MovingSettings;
			cCams.SwitchSpeed = SwitchCameraSpeed;
			cCams.SwitchCameraAtVelocity = SwitchCameraPosVelocity;
			cCams.VehicleRigidBody = GetComponent<Rigidbody>();
			cCams.Target = CameraPos;
        }
    }
}
