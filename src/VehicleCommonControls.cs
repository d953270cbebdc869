/*
 * Turns cross-platform button input into steering, throttle, brake and left/right calls on an
 * AxisCarController on the same GameObject, and only acts while the control type has the Drivable
 * bit. Each frame Update polls the buttons, which also sets _isDriving, then raises
 * OnControlStateChanged only when the combined controlling-or-driving flag flips. A change of
 * control type, including the forced one in Start, tells the car whether it may be driven and
 * updates the UISwitcher.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VehicleCommonControls : VehicleControllerBase
{
    /// <summary>
    /// Both are looked up in Start and may stay null; every method that uses them checks first.
    /// </summary>
    private AxisCarController carController;
    private UISwitcher uiSwitcher;


    #region MonoBehaviour
    protected virtual void Start()
    {
        carController = GetComponent<AxisCarController>();
        uiSwitcher = GetComponent<UISwitcher>();

        // Runs once after the lookups so the car's drivable flag and the switcher match the
        // serialized _controlType from the start.
        ControlTypeChanged();
    }

    protected virtual void Update()
    {
        // Polling comes first so the comparison below sees this frame's _isDriving.
        PollInputs();

        var isControllingOrDriving = CheckIfIsControllingOrDriving();

        // Edge-triggered: holding throttle raises the event once with true, and releasing every
        // button raises it once with false, provided _isControlling is false.
        if (isControllingOrDriving != _isControllingOrDriving)
        {
            _isControllingOrDriving = isControllingOrDriving;

            if (OnControlStateChanged != null)
            {
                OnControlStateChanged.Invoke(_vehicleType.ToString(), _isControllingOrDriving);
            }
        }
    }

    #endregion

    /// <summary>
    /// Ignores the control type so controls can be released even after driving is disabled: all
    /// axes go to zero and both sides are released.
    /// </summary>
    public virtual void ReleaseControls()
    {
        if (carController == null)
        {
            return;
        }

        carController.SetSteering(0);
        carController.SetBrake(0);
        carController.SetThrottle(0);

        carController.LeftUp();
        carController.RightUp();
    }

    /// <summary>
    /// Steering runs from -1 for full left to 1 for full right; this and the other held-button
    /// methods are called every frame the button stays down.
    /// </summary>
    public virtual void TurnLeft()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetSteering(-1);
        }
    }

    public virtual void TurnRight()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetSteering(1);
        }
    }

    public virtual void Brake()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetBrake(1);
        }
    }

    public virtual void Throttle()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.SetThrottle(1);
        }
    }

    /// <summary>
    /// LeftDown through RightUp relay the press and release edges, and are checked against Drivable
    /// like the axis methods.
    /// </summary>
    public virtual void LeftDown()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.LeftDown();
        }
    }

    public virtual void RightDown()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.RightDown();
        }
    }

    public virtual void LeftUp()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.LeftUp();
        }
    }

    public virtual void RightUp()
    {
        if (!CheckAllowedControl(VehicleControlType.Drivable))
        {
            return;
        }

        if (carController != null)
        {
            carController.RightUp();
        }
    }

    protected override void ControlTypeChanged()
    {
        // The base raises OnControlTypeChanged before the car and switcher are updated.
        base.ControlTypeChanged();

        if (carController != null)
        {
            // SetDrivable receives true only when every bit of Drivable is set in _controlType.
            carController.SetDrivable(CheckAllowedControl(VehicleControlType.Drivable));
        }

        SetSwitcherControlType();
    }

    private void SetSwitcherControlType()
    {
        // NotControllable is not passed on, so the switcher keeps showing the last controllable
        // type.
        if (uiSwitcher != null && _controlType != VehicleControlType.NotControllable)
        {
            uiSwitcher.SetControlType(_controlType);
        }
    }

    /// <summary>
    /// Button names come from the VehicleInputs member names, so input axes named "Left", "Right",
    /// "Throttle" and "Brake" must exist. Press and release edges are handled before held buttons,
    /// so in the frame Left goes down, LeftDown runs and then TurnLeft.
    /// </summary>
    private void PollInputs()
    {
        if (CrossPlatformInputManager.GetButtonDown(VehicleInputs.Left.ToString()))
        {
            LeftDown();
        }

        if (CrossPlatformInputManager.GetButtonDown(VehicleInputs.Right.ToString()))
        {
            RightDown();
        }

        if (CrossPlatformInputManager.GetButtonUp(VehicleInputs.Left.ToString()))
        {
            LeftUp();
        }

        if (CrossPlatformInputManager.GetButtonUp(VehicleInputs.Right.ToString()))
        {
            RightUp();
        }

        var leftButtonPressed = CrossPlatformInputManager.GetButton(VehicleInputs.Left.ToString());
        var rightButtonPressed = CrossPlatformInputManager.GetButton(VehicleInputs.Right.ToString());

        var accelerationButtonPressed = CrossPlatformInputManager.GetButton(VehicleInputs.Throttle.ToString());
        var brakeButtonPressed = CrossPlatformInputManager.GetButton(VehicleInputs.Brake.ToString());

        if (leftButtonPressed)
        {
            TurnLeft();
        }

        if (rightButtonPressed)
        {
            TurnRight();
        }

        if (accelerationButtonPressed)
        {
            Throttle();
        }

        if (brakeButtonPressed)
        {
            Brake();
        }

        // Counts as driving whenever any of the four buttons is held, even when the control type
        // forbids driving.
        _isDriving = leftButtonPressed
                  || rightButtonPressed
                  || accelerationButtonPressed
                  || brakeButtonPressed;
    }
}
