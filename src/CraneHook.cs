/*
 * While nothing is hooked, casts a box downward below the hook each frame and reports changes of
 * the pickup object under it through OnCraneObjectiveHit. It reports null when the object is lost
 * or its pickup is already complete. Hook ties the last reported object to the hook with a fully
 * locked ConfigurableJoint and moves the object to the hooked layer. UnHook restores the unhooked
 * layer and destroys the joint.
 */
using UnityEngine;
using System;
using WelbeVel.DebugExtension;
using WelbeVel.Tools;

public class CraneHook : MonoBehaviour
{
    public Rigidbody Rigidbody;
    public SphereCollider SphereCollider;

    public Action<CranePickupObject> OnCraneObjectiveHit;

    public Transform HookLocation;

    public Vector3 BoxCastPosition;
    public Vector3 BoxSize = new Vector3(0.5f, 1f, 0.5f);
    public LayerMask ObjectiveMask = ~0;
    public bool ShowDebug;

    public SingleUnityLayer HookedMask;
    public SingleUnityLayer UnHookedMask;

    protected CranePickupObject objectiveHit;
    protected ConfigurableJoint joint;

    /// <summary>
    /// Hooked follows currentObjective, so the search in Update stops once Hook succeeds and
    /// resumes after UnHook.
    /// </summary>
    public bool Hooked { get { return currentObjective != null; } }

    public CranePickupObject currentObjective { get; protected set; }

    protected virtual void Update()
    {
        if (!Hooked)
        {
            RayCastCraneObjective();
        }

        // Looked up only when none was assigned in the inspector.
        if (SphereCollider == null)
        {
            SphereCollider = GetComponent<SphereCollider>();
        }
        
    }

    protected void RayCastCraneObjective()
    {
        // The cast starts at the bottom of the sphere collider, shifted by BoxCastPosition. A box
        // with no height sweeps down BoxSize.y, which is 1 unit by default.
        Vector3 boxPos = transform.position + BoxCastPosition - new Vector3(0, SphereCollider.radius, 0);
        RaycastHit hit;
        if (Physics.BoxCast(boxPos, new Vector3(BoxSize.x, 0, BoxSize.z), Vector3.down, out hit, Quaternion.identity, BoxSize.y, ObjectiveMask))
        {
            CranePickupObject co = hit.transform.GetComponent<CranePickupObject>();
            // An object whose pickup is already Complete counts as no target, so listeners get
            // null instead of that object.
            if (co != null && co.PickupState == PickupObject.StatePickup.Complete)
            {
                if (objectiveHit != null)
                {
                    OnCraneObjectiveCallBack(null);
                    objectiveHit = null;
                }
            }
            else if (co == null && objectiveHit != null)
            {
                OnCraneObjectiveCallBack(null);
                objectiveHit = null;
            }
            else if (objectiveHit != co)
            {
                OnCraneObjectiveCallBack(co);
                objectiveHit = co;
            }
        }
        else
        {
            if (objectiveHit != null)
            {
                OnCraneObjectiveCallBack(null);
                objectiveHit = null;
            }
        }

        if (ShowDebug)
        {
            ExtDebug.DrawBoxCastBox(boxPos, new Vector3(BoxSize.x, 0, BoxSize.z), Quaternion.identity, Vector3.down, BoxSize.y, Color.red);
        }
    }


    public void Hook()
    {
        // Hook needs a current cast target, and does nothing while an object is already attached.
        if (objectiveHit == null || Hooked)
            return;

        if (objectiveHit.HookLocation == null)
        {
            Debug.LogError("The is no HookLocation attached to the Crane Objective!!!!!");
            return;
        }

        currentObjective = objectiveHit;

        // Reuses the stored joint if one exists; otherwise it adds a new component.
        joint = joint ?? gameObject.AddComponent<ConfigurableJoint>();
        joint.xMotion = ConfigurableJointMotion.Locked;
        joint.yMotion = ConfigurableJointMotion.Locked;
        joint.zMotion = ConfigurableJointMotion.Locked;
        joint.autoConfigureConnectedAnchor = false;
        joint.axis = Vector3.down;
        joint.connectedBody = currentObjective.Rigidbody;
        // Automatic anchor setup is off, and both anchors come from the two hook points in each
        // body's local space. The locked joint therefore holds those two points together.
        joint.anchor = transform.InverseTransformPoint(HookLocation.position);
        joint.connectedAnchor = currentObjective.transform.InverseTransformPoint(currentObjective.HookLocation.transform.position);

        currentObjective.Hooked();
        currentObjective.SetLayer(HookedMask.LayerIndex);
    }

    public void UnHook()
    {
        if (currentObjective != null)
        {
            currentObjective.SetLayer(UnHookedMask.LayerIndex);
            currentObjective.UnHooked();
        }

        currentObjective = null;

        if (joint != null)
        {
            Destroy(joint);
            joint = null;
        }
    }

    protected void OnCraneObjectiveCallBack(CranePickupObject objective)
    {
        if (OnCraneObjectiveHit != null)
        {
            OnCraneObjectiveHit(objective);
        }
    }
}
