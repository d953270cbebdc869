/*
 * Timed dumping objective. Time spent between DumpingStart and DumpingEnd accumulates up to
 * totalDumpTimeSeconds, and each frame reports progress as a fraction. The objective completes
 * only when dumping ends after the full time was reached. Progress survives pauses: with 4 s
 * total, dumping 3 s and stopping leaves 3 s, and a further 1 s followed by a stop completes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;


public class DumpObjective : MissionObjective
{
    [Serializable]
    public class OnChangeControlTypeEvent : UnityEvent<VehicleControlType>{}

    [SerializeField]
    public OnChangeControlTypeEvent SetControlTypeEvent;

    [Serializable]
    public class OnDumpProgressEvent : UnityEvent<float>{}

	[Space(15)]
    public OnDumpProgressEvent DumpProgress;

    [Serializable]
    public class OnDumpCompleteEvent : UnityEvent{}

	[Space(15)]
    public OnDumpCompleteEvent DumpComplete;

    bool dumping = false;
    public float currentDumpProgress = 0;
    public float totalDumpTimeSeconds = 4f;

    bool dumpingComplete;

    protected virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "icon_dump.png");
    }

    void Update()
    {
        if (dumping)
        {
            currentDumpProgress += Time.deltaTime;
            // Clamped so the reported fraction never goes past 1.
            currentDumpProgress = Mathf.Min(currentDumpProgress, totalDumpTimeSeconds);

            if (DumpProgress != null)
            {
                DumpProgress.Invoke(currentDumpProgress / totalDumpTimeSeconds);
            }

            // DumpComplete is raised on every frame that dumping continues at full progress, not
            // just the first.
            if (currentDumpProgress >= totalDumpTimeSeconds)
            {
                if (DumpComplete != null)
                {
                    DumpComplete.Invoke();
                }
                dumpingComplete = true;
            }
        }
    }

    public void DumpingStart()
    {
        dumping = true;
    }

    public void DumpingEnd()
    {
        dumping = false;
        if (dumpingComplete)
        {
            SetToComplete();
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

        // Activation restarts the accumulated time from zero.
        currentDumpProgress = 0f;
    }

    protected override void ObjectiveComplete()
    {
        base.ObjectiveComplete();
    }

    protected override void SetDescription()
    {
        _objectiveDescription = "现场弃砂";
    }
}
