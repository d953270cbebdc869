/*
 * Connects the event bus to the cement objective in both directions. Start and end events heard on
 * the bus are re-raised as the CementStart and CementEnd UnityEvents, which can be wired to
 * CementObjective.CementStart and CementEnd. The other three methods match the parameter types of
 * CementObjective's CementProgress, CementComplete and SetControlTypeEvent, so binding them puts
 * those signals onto the bus.
 */
using WelbeVel.Events.Impl;
using UnityEngine;
using UnityEngine.Events;

public class CementObjectiveEvents : EventController
{
    public UnityEvent CementStart;
    public UnityEvent CementEnd;

    protected override void OnEnable()
    {
        AddListener<CementStartEvent>(OnCementStartEvent);
        AddListener<CementEndEvent>(OnCementEndEvent);
    }

    /// <summary>
    /// Mirrors OnEnable, so the listeners are registered only while this component is enabled.
    /// </summary>
    void OnDisable()
    {
        RemoveListener<CementStartEvent>(OnCementStartEvent);
        RemoveListener<CementEndEvent>(OnCementEndEvent);
    }

    public void OnCementStartEvent(CementStartEvent e)
    {
        if (CementStart != null)
        {
            CementStart.Invoke();
        }
    }

    public void OnCementEndEvent(CementEndEvent e)
    {
        if (CementEnd != null)
        {
            CementEnd.Invoke();
        }
    }

    public void OnCementProgressEvent(float cementProgress)
    {
        RaiseEvent(new CementProgressEvent(cementProgress));
    }

    public void OnCementCompleteEvent()
    {
        RaiseEvent(new CementCompleteEvent());
    }

    public void ChangeControlType(VehicleControlType controlType)
    {
        RaiseEvent(new ChangeControlTypeEvent(controlType));
    }
}
