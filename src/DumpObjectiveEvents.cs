/*
 * Connects the event bus to the dump objective. Dumping start and end events heard on the bus are
 * re-raised as UnityEvents for DumpObjective.DumpingStart and DumpingEnd. The other three methods
 * match the parameter types of DumpObjective's DumpProgress, DumpComplete and SetControlTypeEvent,
 * so binding them puts those signals onto the bus.
 */
using WelbeVel.Events.Impl;
using UnityEngine;
using UnityEngine.Events;

public class DumpObjectiveEvents : EventController
{
    public UnityEvent DumpingStart;
    public UnityEvent DumpingEnd;

    protected override void OnEnable()
    {
        AddListener<DumpingStartEvent>(OnDumpingStartEvent);
        AddListener<DumpingEndEvent>(OnDumpingEndEvent);
    }

    /// <summary>
    /// Mirrors OnEnable, so the listeners are registered only while this component is enabled.
    /// </summary>
    void OnDisable()
    {
        RemoveListener<DumpingStartEvent>(OnDumpingStartEvent);
        RemoveListener<DumpingEndEvent>(OnDumpingEndEvent);
    }

    public void OnDumpingStartEvent(DumpingStartEvent e)
    {
        if (DumpingStart != null)
        {
            DumpingStart.Invoke();
        }
    }

    public void OnDumpingEndEvent(DumpingEndEvent e)
    {
        if(DumpingEnd != null)
        {
            DumpingEnd.Invoke();
        }
    }

    public void OnDumpingProgressEvent(float dumpProgress)
    {
        RaiseEvent(new DumpingProgressEvent(dumpProgress));
    }

    public void OnDumpingCompleteEvent()
    {
        RaiseEvent(new DumpingCompleteEvent());
    }

    public void ChangeControlType(VehicleControlType controlType)
    {
        RaiseEvent(new ChangeControlTypeEvent(controlType));
    }
}
