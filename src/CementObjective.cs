/*
 * Pouring objective that raises a cement mesh while pouring is on and grades the final height
 * against a target band. Start works out a per-second rise from the start height, the max height
 * and the pour time. Update moves the mesh, recolours the markers and drops the star once the
 * level overshoots the band. CementEnd completes the objective only if the level reached the
 * band's lower edge. Progress, completion and control-type changes go out through UnityEvents,
 * which CementObjectiveEvents can pass on to the event bus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using WelbeVel.Events.Api;

public class CementObjective : MissionObjective
{
    [Serializable]
    public class OnChangeControlTypeEvent : UnityEvent<VehicleControlType> { }

    [SerializeField]
    public OnChangeControlTypeEvent SetControlTypeEvent;

    [Serializable]
    public class OnCementProgressEvent : UnityEvent<float> { }

    [Space(15)]
    public OnCementProgressEvent CementProgress;

    [Serializable]
    public class OnCementCompleteEvent : UnityEvent { }

    [Space(15)]
    public OnCementCompleteEvent CementComplete;

    bool pouring = false;
    public float currentCementProgress = 0;
    public float totalCementTimeSeconds = 4f;

    bool pouringComplete;

    public Transform cementObject;
    public Transform cementGoodMarker;

    float cementStartHeight;
    public float cementMaxHeight;
    public float cementGoodHeight;
    public float cementGoodRange;

    float cementRange;
    float cementStep;

    Color fillLevelIncomplete = Color.yellow;
    Color fillLevelGood = Color.green;

    bool hasStar = false;

    public Transform cameraTarget;

    public MeshRenderer[] goodMarkers;

    protected override void Start()
    {
        base.Start();

        cementStartHeight = cementObject.transform.localPosition.y;
        cementRange = cementMaxHeight - cementStartHeight;
        // Rise per second, chosen so the mesh reaches max height when the pour time is up.
        // Starting at 0 with a max of 2 over 4 s, it rises 0.5 per second.
        cementStep = cementRange / totalCementTimeSeconds;

        // The star is held from the start and can only be lost during Update.
        hasStar = true;

        cementGoodMarker.localPosition = new Vector3(cementGoodMarker.localPosition.x, cementGoodHeight, cementGoodMarker.localPosition.z);
        SetMarkerColor(fillLevelIncomplete);
    }

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "icon_cement.png");
    }

    private void SetMarkerColor(Color c)
    {
        foreach (var marker in goodMarkers)
        {
            // Renderer.material gives each renderer its own material instance, so the colour
            // change does not alter the shared asset.
            marker.material.color = c;
        }
    }

    void Update()
    {
        if (pouring)
        {
            currentCementProgress += Time.deltaTime;
            // Clamped so the reported fraction tops out at 1.
            currentCementProgress = Mathf.Min(currentCementProgress, totalCementTimeSeconds);

            // The height is checked before the move, so the last frame can carry the mesh slightly
            // past cementMaxHeight.
            if (cementObject.localPosition.y < cementMaxHeight)
            {
                cementObject.localPosition = new Vector3(cementObject.localPosition.x, cementObject.localPosition.y + cementStep * Time.deltaTime, cementObject.localPosition.z);
                // With a good height of 1.5 and a range of 0.2, the markers turn green above 1.3,
                // and the star is lost above 1.7.
                if (cementObject.localPosition.y > cementGoodHeight - cementGoodRange)
                {
                    SetMarkerColor(fillLevelGood); 
                }

                // hasStar makes OnBonusFailed run once per pour, on the first frame above the
                // band.
                if (hasStar && cementObject.localPosition.y > cementGoodHeight + cementGoodRange)
                {
                    hasStar = false;
                    OnBonusFailed();
                    print("failed cement star");
                }
            }

            if (CementProgress != null)
            {
                CementProgress.Invoke(currentCementProgress / totalCementTimeSeconds);
            }
        }
    }

    public void CementStart()
    {
        pouring = true;
    }

    public void CementEnd()
    {
        pouring = false;
        // Below the band's lower edge, ending only stops the pour. The objective stays active, and
        // a later CementStart resumes from the current height.
        if (cementObject.localPosition.y > cementGoodHeight - cementGoodRange)
        {
            if(CementComplete != null)
            {
                CementComplete.Invoke();
            }
            pouringComplete = true;
            print("hello end mission");
            SetToComplete();

            if (cementObject.localPosition.y < cementGoodHeight + cementGoodRange)
            {
                print("cement star success!");
            }
        }
    }

    protected override void ObjectiveInactive()
    {
        base.ObjectiveInactive();
    }

    protected override void ObjectiveActive()
    {
        if (SetControlTypeEvent != null)
        {
            SetControlTypeEvent.Invoke(VehicleControlType.Opperatable);
        }

        base.ObjectiveActive();

        currentCementProgress = 0f;

        // Points the car camera at the pour area while this objective is active.
        CarCameras carCam = FindObjectOfType<CarCameras>();
        if (carCam != null)
        {
            carCam.Target = cameraTarget;
        }

        SetMarkerColor(fillLevelIncomplete);
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "用水泥填充区域至标记高度";
    }
}
