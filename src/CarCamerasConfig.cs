/*
 * Listens for control-type change events. When an event names this vehicle and grants any control
 * other than None, it copies this object's camera anchor, stationary and moving settings, switch
 * thresholds and rigidbody onto the CarCameras component of the main camera. Listening starts in
 * OnEnable and stops in OnDisable.
 */
using UnityEngine;

using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class CarCamerasConfig : EventController
{
	public Transform CameraPos;

	public CameraSettings StationarySettings;
	public CameraSettings MovingSettings;

    public float SwitchCameraPosVelocity = 2;
    public float SwitchCameraSpeed = 1.5f;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnEnable()
	{
		AddListener<ChangeControlTypeEvent> (OnControlTypeChanged);
	}

	void OnDisable()
	{
		RemoveListener<ChangeControlTypeEvent> (OnControlTypeChanged);
	}

	protected virtual void OnControlTypeChanged(ChangeControlTypeEvent e)
	{
		// Compares the vehicle type's enum name with the event ID, so the two strings must match
		// exactly. A VehicleControllerBase must sit on the same object.
		if (GetComponent<VehicleControllerBase>().VehicleType.ToString() == e.ID)
		{
			if (e.ControlType != VehicleControlType.None)
			{
				SetCameraData ();
			}
		}
    }

	public virtual void SetCameraData()
    {
        var cam = Camera.main;

        // Nothing changes when there is no main camera, or when it has no CarCameras component.
        if (!cam)
            return;

        var carCamerasComponent = cam.GetComponent<CarCameras>();

		if (carCamerasComponent != null)
        {
			carCamerasComponent.transform.position = CameraPos.position;
			carCamerasComponent.transform.rotation = CameraPos.rotation;
			
			carCamerasComponent.SwitchSpeed = SwitchCameraSpeed;
			carCamerasComponent.StationarySettings = StationarySettings;
			carCamerasComponent.MovingSettings = MovingSettings;
			carCamerasComponent.SwitchCameraAtVelocity = SwitchCameraPosVelocity;              
			carCamerasComponent.VehicleRigidBody = GetComponent<Rigidbody>();
			carCamerasComponent.Target = CameraPos;
        }

	}

    
}
