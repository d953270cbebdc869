/*
 * On a control-type event that names this vehicle with any control other than None, moves the main
 * camera to cameraPos. It then copies the offset and distance settings into MouseOrbitImproved and
 * makes this transform the orbit target.
 */
using UnityEngine;

using WelbeVel.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class OrbitCamConfig : EventController
{
	public Transform cameraPos;
    public Vector3 offset;

	public float distanceMin;
    public float distanceMax;

    public float distance = 10.0f;

	/// <summary>
	/// This override is empty, so the base Awake never runs for this component.
	/// </summary>
	protected override void Awake()
	{
		
	}

	protected override void OnEnable()
	{
		AddListener<ChangeControlTypeEvent> (OnControlTypeChanged);
	}

	void OnDisable()
	{
		RemoveListener<ChangeControlTypeEvent> (OnControlTypeChanged);
    }

	private void OnControlTypeChanged(ChangeControlTypeEvent e)
	{
		// Matches by the vehicle type's enum name against the event ID.
		if(GetComponent<VehicleControllerBase>().VehicleType.ToString() == e.ID)
		{
			if(e.ControlType != VehicleControlType.None)
			{
				SetCameraData ();
			}
		}
    }

    public void SetCameraData()
    {
        Camera cam = Camera.main;

        // Nothing changes when there is no main camera or it has no MouseOrbitImproved.
        if (!cam)
            return;

        MouseOrbitImproved orbitImproved = cam.GetComponent<MouseOrbitImproved>();

		if (orbitImproved != null)
        {
			orbitImproved.transform.position = cameraPos.position;
			orbitImproved.transform.rotation = cameraPos.rotation;

            orbitImproved.offset = offset;

			orbitImproved.distanceMin = distanceMin;
			orbitImproved.distanceMax = distanceMax;
			orbitImproved.distance = distance;

            orbitImproved.target = transform;
        }
    }
}
