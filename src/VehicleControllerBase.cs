/*
 * Holds a vehicle's control-type flags and its controlling and driving state. SetControlType and
 * ToggleControlType change the flags and then call ControlTypeChanged, which raises
 * OnControlTypeChanged; subclasses override it to react. Collisions are forwarded through
 * OnCollision. Subclasses keep _isControlling and _isDriving up to date and ask
 * CheckAllowedControl before acting.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class VehicleControllerBase : MonoBehaviour
{   
    [SerializeField]
    protected VehicleControlType _controlType;

    [SerializeField]
    protected VehicleType _vehicleType;

    /// <summary>
    /// Last value reported through OnControlStateChanged; subclasses compare against it to detect a
    /// change.
    /// </summary>
    [SerializeField]
    protected bool _isControllingOrDriving;
    [SerializeField]
    protected bool _isControlling;
    [SerializeField]
    protected bool _isDriving;
    
    [Space(15f)]
    public ControlStateChangedEvent OnControlStateChanged;
    [Space(15f)]
    public ControlTypeChangedEvent OnControlTypeChanged;
    [Space(15f)]
    public OnCollisionEnterEvent OnCollision;


    public VehicleType VehicleType
    {
        get { return _vehicleType; }
    }

    public void SetControlType(VehicleControlType controlType)
    {
        _controlType = controlType;
        ControlTypeChanged();
    }

    public void ToggleControlType(VehicleControlType controlType)
    {
        // XOR flips only the given bits: toggling Drivable clears it if set, sets it if clear, and
        // leaves every other bit unchanged.
        _controlType ^= controlType;
        ControlTypeChanged();
    }

    protected virtual void ControlTypeChanged()
    {
        if (OnControlTypeChanged != null)
        {
            OnControlTypeChanged.Invoke(_controlType);
        }
    }

    /// <summary>
    /// Unity calls this on contact; the Collision is passed on to whatever is wired to OnCollision.
    /// </summary>
    protected virtual void OnCollisionEnter(Collision col)
    {
        if (OnCollision != null)
        {
            OnCollision.Invoke(col);
        }
    }

    protected bool CheckIfIsControllingOrDriving()
    {
        return _isControlling || _isDriving;
    }

    protected bool CheckAllowedControl(VehicleControlType controlType)
    {
        // True only when every bit of controlType is present in _controlType; an argument with no
        // bits set always passes.
        return (_controlType & controlType) == controlType;
    }

    /// <summary>
    /// These ContextMenu items let the control type be set or toggled from the Inspector.
    /// </summary>
    [ContextMenu("SetToNonControllable")]
    protected void SetToNonControllable()
    {
        SetControlType(VehicleControlType.NotControllable);
    }

    [ContextMenu("SetToDrivable")]
    protected void SetToDrivable()
    {
        SetControlType(VehicleControlType.Drivable);
    }

    [ContextMenu("SetToOpperatable")]
    protected void SetToOpperatable()
    {
        SetControlType(VehicleControlType.Opperatable);
    }

    [ContextMenu("SetToDrivableAndOpperatable")]
    protected void SetToDrivableAndOpperatable()
    {
        SetControlType(VehicleControlType.DrivableAndOpperatable);
    }

    [ContextMenu("ToggleDrivable")]
    protected void ToggleDrivable()
    {
        ToggleControlType(VehicleControlType.Drivable);
    }

    [ContextMenu("ToggleOpperatable")]
    protected void ToggleOpperatable()
    {
        ToggleControlType(VehicleControlType.Opperatable);
    }

    /// <summary>
    /// Concrete serializable subclasses let these generic UnityEvents appear and be wired in the
    /// Inspector.
    /// </summary>
    [Serializable]
    public class ControlStateChangedEvent : UnityEvent<string, bool> { }

    [Serializable]
    public class ControlTypeChangedEvent : UnityEvent<VehicleControlType> { }

    [Serializable]
    public class OnCollisionEnterEvent : UnityEvent<Collision> { }
}
