/*
 * Exercises the event bus in both directions. With ListenEvents set it logs fork-lift begin and
 * end events and control-type changes while enabled. With RaiseEvents set its public methods raise
 * up, down and reset control events, each carrying the ForkLiftAnimations found at Awake.
 * ForkLiftControlEvent is an event type that carries such a fork-lift reference.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

public class TestEvents : EventController {

    public bool RaiseEvents;
    public bool ListenEvents;

    private ForkLiftAnimations _forkLift;

    #region Unity Event Callbacks

    void Awake()
    {
        // Takes the first active ForkLiftAnimations in the scene; if none exists, the raised
        // events carry null.
        _forkLift = FindObjectOfType<ForkLiftAnimations>();
    }

    protected override void OnEnable()
    {
        // The EventController's own enable work runs before any listener is added.
        base.OnEnable();

        // Listeners are added on each enable and removed in OnDisable.
        if (ListenEvents)
        {
            this.AddListener<ForkLiftAtBeginEvent>(OnForkIsAtBegin);
            this.AddListener<ForkLiftAtEndEvent>(OnForkIsAtEnd);
            this.AddListener<ControTypeChangedEvent>(OnVehicleControlTypeChanged);
        }
    }

    void OnDisable()
    {
        // Same check as in OnEnable, so listeners are removed only in the mode where they were
        // added.
        if (ListenEvents)
        {
            this.RemoveListener<ForkLiftAtBeginEvent>(OnForkIsAtBegin);
            this.RemoveListener<ForkLiftAtEndEvent>(OnForkIsAtEnd);
            this.RemoveListener<ControTypeChangedEvent>(OnVehicleControlTypeChanged);
        }
    }

    #endregion

    public void OnForkIsAtBegin(ForkLiftAtBeginEvent e)
    {
        Debug.Log(string.Format("Animation Event - Name : {0} - State : {1}", e.AnimationName, e.State));
    }

    public void OnForkIsAtEnd(ForkLiftAtEndEvent e)
    {
        Debug.Log(string.Format("Animation Event - Name : {0} - State : {1}", e.AnimationName, e.State));
    }

    public void OnVehicleControlTypeChanged(ControTypeChangedEvent e)
    {
        Debug.Log("OnVehicleControlTypeChanged - Control Type : " + e.ControlType);
    }

    public void ForkLiftUp()
    {
        // With RaiseEvents off, this and the two methods below do nothing.
        if (RaiseEvents)
        {
            RaiseEvent(new ForkLiftControlUpEvent(_forkLift));
        }
    }

    public void ForkLiftDown()
    {
        if(RaiseEvents)
        {
            RaiseEvent(new ForkLiftControlDownEvent(_forkLift));
        }
    }

    public void ForkLiftResetToZero()
    {
        if (RaiseEvents)
        {
            RaiseEvent(new ForkLiftControlResetEvent(_forkLift));
        }
    }
}

/// <summary>
/// Event that carries the fork lift it targets, set once by the constructor.
/// </summary>
public class ForkLiftControlEvent : BaseEvent
{
    public ForkLiftAnimations ForkLift;

    public ForkLiftControlEvent(ForkLiftAnimations forkLift)
    {
        ForkLift = forkLift;
    }
}
