/*
 * Spawns the prefab chosen by vehicleType at this transform on Start and decides who controls it.
 * With waitForMissionStart set, the car starts with input off and a NotControllable
 * ChangeControlTypeEvent goes out; MissionStartEvent then applies isControllable and
 * activeControlType. Otherwise those settings apply at once. Each event carries the vehicle type's
 * name.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class VehicleSpawn : EventController
{
    public VehicleType vehicleType;
    public VehicleControlType activeControlType;
    public GameObject[] vehiclePrefabs;
    private GameObject vehicle;
    public bool isControllable = true;
    private bool waitForMissionStart = true;

    protected override void OnEnable()
    {
        AddListener<MissionStartEvent>(SetControlType);
    }

    void OnDisable()
    {
        RemoveListener<MissionStartEvent>(SetControlType);
    }

    void Start()
    {
        // The enum value is used as an index, so vehiclePrefabs must follow the VehicleType order.
        vehicle = Instantiate(vehiclePrefabs[(int)vehicleType], transform.position, transform.rotation);

        if (waitForMissionStart)
        {
            vehicle.GetComponent<AxisCarController>().inputEnabled = false;
            RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString()));
        }
        else
        {
            vehicle.GetComponent<AxisCarController>().inputEnabled = isControllable;
            RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
        }
    }

    void SetControlType(MissionStartEvent e)
    {
        if (waitForMissionStart)
        {
            // Input goes on only when isControllable is true, while activeControlType is broadcast
            // either way.
            vehicle.GetComponent<AxisCarController>().inputEnabled = isControllable;
            RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
        }
    }

    protected virtual void OnDrawGizmos()
    {
        var pos = transform.position;
        Gizmos.DrawIcon(new Vector3(pos.x, transform.position.y + 1, transform.position.z), "icon_playerspawn.png", true);
    }
}
