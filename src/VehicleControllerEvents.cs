/*
 * Connects the VehicleControllerBase on the same GameObject to the shared event bus. While enabled
 * it listens for change, toggle and release events and applies the first two to its controller
 * when the event ID matches this vehicle. Its public methods can be wired to the controller's
 * UnityEvents to re-raise type changes, state changes and collisions as bus events. A static event
 * lets any caller broadcast an arcade-control choice to all subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class VehicleControllerEvents : EventController {

    public UnityEvent OnControlReleased;

    private VehicleControllerBase _controller;

    /// <summary>
    /// Static, so subscribers receive it no matter which instance or caller raises it.
    /// </summary>
    public static event Action<int> OnToggleArcadeControls;

    #region Monobehaviour

    protected override void OnEnable()
    {
        base.OnEnable();

        // Looked up once and kept across later disable and enable cycles.
        if(_controller == null)
        {
            _controller = GetComponent<VehicleControllerBase>();
        }

        // Each listener added here is removed in OnDisable.
        this.AddListener<ChangeControlTypeEvent>(OnChangeControlTypeEvent);
        this.AddListener<ToggleControlTypeEvent>(OnToggleControlTypeEvent);
        this.AddListener<ReleaseControlsEvent>(OnReleaseControls);
    }

    protected virtual void OnDisable()
    {
        this.RemoveListener<ChangeControlTypeEvent>(OnChangeControlTypeEvent);
        this.RemoveListener<ToggleControlTypeEvent>(OnToggleControlTypeEvent);
        this.RemoveListener<ReleaseControlsEvent>(OnReleaseControls);
    }

    #endregion

    public void ReleaseControls()
    {
        // Goes through the bus, so every enabled instance, this one included, receives it in
        // OnReleaseControls; there is no ID filter.
        RaiseEvent(new ReleaseControlsEvent());
    }

    public void OnControlTypeChanged(VehicleControlType controlType)
    {
        // Uses the vehicle type's name as the ID and expects _controller to be present, since
        // there is no null check here.
        OnControlTypeChanged(controlType, _controller.VehicleType.ToString());   
    }

    public void OnControlTypeChanged(VehicleControlType controlType, string id)
    {
        RaiseEvent(new ControTypeChangedEvent(controlType, id));
    }

    public void OnControlStateChangedEvent(string id, bool isControlling)
    {
        // Drops state changes reported for another vehicle; a null ID always passes.
        if (IsVehicleIDCorrect(id, _controller.VehicleType))
        {
            RaiseEvent(new ControlStateChangedEvent(isControlling));
        }
    }

    public void OnCollisionEnterEvent(Collision col)
    {
        RaiseEvent(new OnCollisionEvent(col));
    }

    #region EventListeners

    public void OnChangeControlTypeEvent(ChangeControlTypeEvent e)
    {
        // Applied only when a controller was found and the ID targets this vehicle or is null.
        if (_controller != null && IsVehicleIDCorrect(e.ID, _controller.VehicleType))
        {
            _controller.SetControlType(e.ControlType);
        }
    }

    public void OnToggleControlTypeEvent(ToggleControlTypeEvent e)
    {
        if (_controller != null && IsVehicleIDCorrect(e.ID, _controller.VehicleType))
        {
            _controller.ToggleControlType(e.ControlType);
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// A null ID matches every vehicle; otherwise the ID must equal the enum name exactly, case
    /// included.
    /// </summary>
    private bool IsVehicleIDCorrect(string id, VehicleType type)
    {
        return id == null || type.ToString() == id;
    }

    private void OnReleaseControls(ReleaseControlsEvent e)
    {
        // OnControlReleased fires without touching the controller itself.
        if (OnControlReleased != null)
        {
            OnControlReleased.Invoke();
        }
    }

    public static void ToggleArcadeControls(int controlType)
    {
        // The null check skips the call when nobody has subscribed.
        if (OnToggleArcadeControls != null)
            OnToggleArcadeControls(controlType);
    }

    #endregion
}
