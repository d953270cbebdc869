/*
 * Base for objects that can be picked up and placed. Both state properties route their writes
 * through virtual setters, so subclasses such as CranePickupObject can react to each change. Awake
 * caches the object's Rigidbody for callers that freeze or release it.
 */
using UnityEngine;

public class PickupObject : MonoBehaviour
{
    [SerializeField, Header("Pickup Info")]
    protected StatePickup pickupState;

    protected StatePlacement placementState;
    public StatePickup PickupState
    {
        get
        {
            return pickupState;
        }
        set
        {
            // Subclass overrides run from here, while writes to the protected field bypass them.
            SetpickupState(value);
        }
    }
    public StatePlacement PlacementState
    {
        get
        {
            return placementState;
        }
        set
        {
            SetPlacementState(value);
        }
    }

    public Rigidbody Rigidbody { get; protected set; }

    protected virtual void SetPlacementState(StatePlacement state)
    {
        placementState = state;
    }
    protected virtual void SetpickupState(StatePickup state)
    {
        pickupState = state;
    }

    protected virtual void Awake()
    {
        Rigidbody = transform.GetComponent<Rigidbody>();
    }

    public enum StatePickup
    {
        Inactive,
        Active,
        Complete
    }

    public enum StatePlacement
    {
        Good,
        Normal,
        Bad
    }
    
}
