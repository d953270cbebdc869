/*
 * Trigger zone where tagged pickup objects are set down. Objects whose collider tag is in Tags are
 * marked well placed on entry and badly placed on exit. While they stay in the zone in the
 * Inactive state, they are collected. Once totalObjects distinct pickups are collected,
 * OnObjectiveCompleted fires, the pickups are frozen onto AttachTransform and the zone deactivates
 * itself. CraneObjective listens for that event. PickupsReset undoes the attachment so the zone
 * can complete again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider))]
public class CraneDropOffPoint : MonoBehaviour
{
    public UnityEvent OnObjectiveCompleted;
    public Transform AttachTransform;

    protected bool complete = false;

    public int totalObjects = 1;
    /// <summary>
    /// Matched against the tag of the collider that touched the zone, while the PickupObject is
    /// looked up on that collider's parents.
    /// </summary>
    public List<string> Tags = new List<string>();

    protected List<PickupObject> PickupObjects = new List<PickupObject>();

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "icon_fork.png"); 
    }

    public void AddObjective(PickupObject pickupObject)
    {
        // OnTriggerStay calls this on every physics step, so the Contains check keeps each pickup
        // counted once.
        if (!PickupObjects.Contains(pickupObject))
        {
            PickupObjects.Add(pickupObject);
        }
        // With totalObjects 2, the first pickup leaves the count at 1 and the second reaches 2,
        // which completes the zone. Later calls fall through CompleteObjective's guard.
        if (PickupObjects.Count >= totalObjects)
        {
            CompleteObjective();
        }
    }

    protected void CompleteObjective()
    { 
        if (complete)
        {
            return;
        }

        if (OnObjectiveCompleted != null)
        {
            OnObjectiveCompleted.Invoke();
        }

        foreach (PickupObject pickupObject in PickupObjects)
        {
            pickupObject.PickupState = PickupObject.StatePickup.Complete;
            if (AttachTransform != null)
            {
                // Made kinematic before parenting, so physics no longer moves the object away from
                // its attach point.
                pickupObject.Rigidbody.isKinematic = true;
                pickupObject.transform.parent = AttachTransform;
            }
        }
        // Deactivating the zone also stops its trigger callbacks, so no more pickups are added or
        // removed after completion.
        gameObject.SetActive(false);
        complete = true;
    }

    public void RemoveObjective(PickupObject pickupObject)
    {
        PickupObjects.Remove(pickupObject);
    }

    public bool TagSupported(string name)
    {
        if (Tags == null)
        {
            return false;
        }
        return Tags.Contains(name);
    }

    public virtual void PickupsReset()
    {
        foreach (PickupObject pickupObject in PickupObjects)
        {
            pickupObject.PickupState = PickupObject.StatePickup.Complete;
            pickupObject.Rigidbody.isKinematic = false;
            pickupObject.transform.parent = null;
        }

        PickupObjects.Clear();
        // Clearing the flag lets CompleteObjective run again once enough pickups are collected.
        complete = false;
    }

    protected void OnTriggerEnter(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                pickupObject.PlacementState = PickupObject.StatePlacement.Good;
            }
        }
    }

    protected void OnTriggerExit(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                pickupObject.PlacementState = PickupObject.StatePlacement.Bad;
                // Leaving the zone removes the pickup, so it must settle back inside to count
                // again.
                RemoveObjective(pickupObject);
            }
        }
    }

    protected void OnTriggerStay(Collider collisionInfo)
    {
        if (TagSupported(collisionInfo.tag))
        {
            PickupObject pickupObject = collisionInfo.gameObject.GetComponentInParent<PickupObject>();
            if (pickupObject != null)
            {
                // Only pickups in the Inactive state count, which CranePickupObject enters on
                // UnHooked. A hooked pickup is seen as well placed but not collected.
                if (pickupObject.PickupState == PickupObject.StatePickup.Inactive)
                {
                    AddObjective(pickupObject);
                }
            }
        }
    }
}
