/*
 * On activation, makes vehicles uncontrollable when a SetVehiclesUncontrollable is present and, if
 * a VehicleAnimations is found, starts advancing its layer 0 normalized time each frame by
 * animSpeed per second. The objective completes once that time equals animEnd.
 */
using UnityEngine;

/// <summary>
/// TransportTruckLoaded is a special objective for this mission.
/// </summary>
public class TransportTruckLoadedObjective : MissionObjective
{
    bool startAnimation = false;
    VehicleAnimations truckAnimations;
    public float animEnd = 0;
    public float animSpeed = 1f;

    private void Update()
    {
        if (startAnimation)
        {
            truckAnimations.UpdateNormalizedTime(0, animSpeed * Time.deltaTime, false);

            if (truckAnimations.GetNormalizedTime(0) == animEnd)
            {
                SetToComplete();
            }
        }
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
    }

    protected override void ObjectiveActive()
    {
        SetVehiclesUncontrollable setControllable = this.GetComponent<SetVehiclesUncontrollable>();

        if (setControllable != null)
        {
            setControllable.SetUncontrollable();
        }

        truckAnimations = this.GetComponent<VehicleAnimations>();
        // Without VehicleAnimations the animation never starts and Update never completes the
        // objective.
        if (truckAnimations != null)
        { startAnimation = true; }

        base.ObjectiveActive();
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = " ";
    }
}
