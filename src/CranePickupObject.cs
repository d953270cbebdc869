/*
 * Crane-liftable pickup that shows its state on a marker mesh and plays impact and hook sounds.
 * Placement state sets the marker colour: red for bad, yellow for normal and green for good.
 * Pickup state shows or hides the marker. While hooked, a hard hit against an object on LayerMask
 * costs a star through the sibling StarRewardBinder. Hooked and UnHooked switch between the Active
 * and Inactive states that CraneDropOffPoint relies on.
 */
using UnityEngine;
using UnityEngine.Events;

public class CranePickupObject : PickupObject
{
    [Header("Crane info")]
    public float CraneRopeOffset;

    public Transform HookLocation;

    public LayerMask LayerMask;

    [Header("Audio")]
    public AudioSource audioSource;

    public AudioClip HookedSound;
    public AudioClip UnHookedSound;
    public AudioClip HitSound;

    [Header("Marker")]
    
    public MeshRenderer markerMesh;
    public UnityEvent OnStarFailed;

    [Header("GamePlay")]
    public float MaxMagnitude = 15;
    /// <summary>
    /// Relative speed above which an impact sound plays. MaxMagnitude is the higher speed above
    /// which a hooked hit costs the star.
    /// </summary>
    public float HitMagnitude = 5;

    public Color WellPlaced = Color.green;
    public Color NormalPlaced = Color.yellow;
    public Color WrongPlaced = Color.red;

    public void SetMarkerColor(Color c)
    {
        if (markerMesh == null)
        {
            return;
        }

        markerMesh.material.SetColor("_Color", c);
        // The same colour is written to both colour properties of the marker's own material
        // instance.
        markerMesh.material.SetColor("_Color3", c);
    }

    protected override void SetPlacementState(StatePlacement state)
    {
        base.SetPlacementState(state);

        switch (state)
        {
            case StatePlacement.Bad:
                SetMarkerColor(WrongPlaced);
                break;
            case StatePlacement.Normal:
                SetMarkerColor(NormalPlaced);
                break;
            case StatePlacement.Good:
                SetMarkerColor(WellPlaced);
                break;
        }
    }

    protected override void SetpickupState(StatePickup state)
    {
        base.SetpickupState(state);

        switch (state)
        {
            case StatePickup.Active:
                if (markerMesh != null)
                {
                    markerMesh.gameObject.SetActive(true);
                }
                break;
            case StatePickup.Complete:
                if(markerMesh != null)
                {
                    markerMesh.gameObject.SetActive(false);
                }
                break;
            case StatePickup.Inactive:
                if (markerMesh != null)
                {
                    markerMesh.gameObject.SetActive(true);
                }
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (audioSource != null)
        {
            audioSource.loop = false;
        }

        // Starts red until a drop-off zone reports a placement.
        SetMarkerColor(WrongPlaced);
    }

    bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        // Turns the layer number into its single mask bit and tests it. Layer 8 gives 256, so a
        // mask that includes layer 8 returns true.
        int objLayerMask = (1 << obj.layer);
        if ((layerMask.value & objLayerMask) > 0)
        {
            return true;
        }
        return false;
    }

    protected void OnCollisionEnter(Collision collision)
    {
        if(audioSource != null)
        {
            Vector3 velocity = collision.relativeVelocity;
            // Squared speeds avoid a square root. A HitMagnitude of 5 compares sqrMagnitude
            // against 25.
            if (velocity.sqrMagnitude > (HitMagnitude * HitMagnitude))
            {
                audioSource.PlayOneShot(HitSound, 1);
            }
        }

        // Only a hooked (Active) pickup can lose the star, so hits after release or completion
        // cost nothing.
        if (pickupState == StatePickup.Active)
        {
            if (collision.relativeVelocity.sqrMagnitude > (MaxMagnitude * MaxMagnitude))
            {
                if (IsInLayerMask(collision.gameObject, LayerMask))
                {
                    GetComponent<StarRewardBinder>().StarFailedNonBoolGate(2);
                }
            }
        }
    }

    public void SetLayer(int index)
    {
        gameObject.layer = index;
        // GetComponentsInChildren includes this object, so its own colliders and every child
        // collider are moved to the new layer.
        foreach (Collider col in transform.GetComponentsInChildren<Collider>())
        {
            col.gameObject.layer = index;
        }
    }

    public virtual void Hooked()
    {
        if (audioSource != null)
        {
            audioSource.PlayOneShot(HookedSound, 1);
        }
        // Assigns the field directly, so SetpickupState and its marker toggling do not run here.
        pickupState = StatePickup.Active;
    }

    public virtual void UnHooked()
    {
        if (audioSource != null)
        {
            audioSource.PlayOneShot(UnHookedSound, 1);
        }
        // Inactive is the state CraneDropOffPoint waits for before counting the pickup as
        // delivered.
        pickupState = StatePickup.Inactive;
    }

    protected virtual void OnDrawGizmos()
    {
        
        // Draws at the hook point, or one unit above the object when no hook point is set.
        Vector3 hookLocation = HookLocation != null ? HookLocation.position : new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        Gizmos.DrawIcon(hookLocation, "icon_hook.png");
    }
}
