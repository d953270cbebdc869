using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

/// <summary>
/// Script that sits on a dummy game object used to tell the vehicle in scene to alter its state. 
/// </summary>
public class VehicleChange : EventController
{
    //INPUT THIS FOR VEHCILE
    // 0 Airplane
    // 1 Tank
    // 2 Rover
    // 3 Dragonfly
    public VehicleType vehicleType;
    public VehicleControlType activeControlType; //default
    public bool disableOnComplete;

    //from this array instantiate proper vehicle on load
    public GameObject[] vehicles;
    public Transform spawnPos;

    /// <summary>
    /// Spawns the chosen vehicle and marks it uncontrollable until the objective starts.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The enum's integer value indexes vehicles, so the array order must match VehicleType,
        // and an index past the end throws.
        Instantiate(vehicles[(int)vehicleType], spawnPos.position, spawnPos.rotation);
        RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString()));
    }

    protected override void OnEnable()
    {
        // A MissionObjective is required on this object, or GetComponent returns null and this
        // throws.
        GetComponent<MissionObjective>().StartHandler += SetActive;
        GetComponent<MissionObjective>().FinishHandler += SetInactive;
    }

    private void OnDisable()
    {
        GetComponent<MissionObjective>().StartHandler -= SetActive;
        GetComponent<MissionObjective>().FinishHandler -= SetInactive;
    }

    private void SetActive() {
        // Gives the vehicle activeControlType when the objective starts.
        RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
    }

    //Used to be required since Mission Objective could or not be automatically set to active, but straight
    //up changed to always be like that. Either remove or keep as a "make vehile incontorllbe on objective start"
    //thing
    private IEnumerator SetActiveCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        RaiseEvent(new ChangeControlTypeEvent(activeControlType, vehicleType.ToString()));
    }

    //called when mission object is complete
    private void SetInactive()
    {
        // Without disableOnComplete the vehicle keeps its active control type after the objective
        // finishes.
        if (disableOnComplete)
        {
            RaiseEvent(new ChangeControlTypeEvent(VehicleControlType.NotControllable, vehicleType.ToString()));
        }
    }
}
