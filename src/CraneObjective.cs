/*
 * Crane objective that uses a CraneDropOffPoint as its goal. Activation shows the drop-off zone,
 * subscribes to its completion event and puts every assigned pickup in the Inactive state.
 * Deactivation undoes the subscription and hides the zone.
 */
using UnityEngine;

public class CraneObjective : MissionObjective
{
    public CraneDropOffPoint DropOffPoint;

    public PickupObject[] PickupObjects;

    public CraneObjective()
    {

    }

    protected override void ObjectiveActive()
    {
        base.ObjectiveActive();
        DropOffPoint.gameObject.SetActive(true);
        // Added on each activation and removed in ObjectiveInactive, so activate and deactivate
        // calls must stay paired to avoid duplicate listeners.
        DropOffPoint.OnObjectiveCompleted.AddListener(MissionComplete);

        foreach (PickupObject pickupObject in PickupObjects)
        {
            if (pickupObject != null)
            {
                pickupObject.PickupState = PickupObject.StatePickup.Inactive;
            }
        }
    }

    protected void MissionComplete()
    {
        // Ignores the drop-off event unless this objective is currently active.
        if (ObjectiveState == MissionObjectiveState.Active)
        {
            SetObjectiveState(MissionObjectiveState.Complete);
        }
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();

        DropOffPoint.OnObjectiveCompleted.RemoveListener(MissionComplete);
        DropOffPoint.gameObject.SetActive(false);
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "将重物提升到标记位置";
    }
}
