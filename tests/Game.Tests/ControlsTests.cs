/*
 * Checks the on-screen controls against CrossPlatformInputManager: a button handler that presses a
 * named virtual button and follows its active flag and label, a slider that sets an axis, and a
 * joystick that turns drags into two axes. Each test builds its component in code and runs
 * Host.Frame so the component can register with the manager. It then drives the component by
 * calling its pointer and drag methods directly.
 */
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.UI;
using Xunit;

public class ControlsTests : GameTest
{
    [Fact]
    public void CustomButtonHandler_PressesItsInputAndFollowsSetActiveAndSetName()
    {
        var go = new GameObject("LiftButton");
        var button = go.AddComponent<UIButton>();
        button.Text = new GameObject("Label").AddComponent<Text>();
        go.AddComponent<CustomButtonHandler>().vehicleInputs = VehicleInputs.VehicleAction;
        // The frame lets the handler register with the VehicleAction input, and the test expects
        // the button to start interactable.
        Host.Frame();
        Assert.True(button.Interactable);

        // SetActive and SetName on the manager reach the button at once, with no frame in between:
        // they disable it and replace its label text.
        CrossPlatformInputManager.SetActive("VehicleAction", false);
        CrossPlatformInputManager.SetName("VehicleAction", "Lift");
        Assert.False(button.Interactable);
        Assert.Equal("Lift", button.Text.text);

        CrossPlatformInputManager.SetActive("VehicleAction", true);
        button.OnPointerDown(new PointerEventData());
        Host.Frame();
        Assert.True(CrossPlatformInputManager.GetButton("VehicleAction"));
        // Deactivating the button's object is expected to release the virtual button, so a press
        // is not left held down.
        go.SetActive(false);
        Host.Frame();
        Assert.False(CrossPlatformInputManager.GetButton("VehicleAction"));
    }

    [Fact]
    public void CustomAxisHandler_SetsItsAxisFromTheSlider()
    {
        var go = new GameObject("ThrottleSlider");
        var slider = go.AddComponent<Slider>();
        var handler = go.AddComponent<CustomAxisHandler>();
        handler.testValue = slider;
        handler.vehicleInputs = VehicleInputs.Throttle;
        Host.Frame();

        slider.value = 0.75f;
        // No frame runs after the change, so the slider's value reaches the Throttle axis as soon
        // as it is set.
        Assert.Equal(0.75f, CrossPlatformInputManager.GetAxis("Throttle"));
    }

    [Fact]
    public void CustomJoystick_SetsTwoAxesFromTheDragBeyondItsDeadzoneAndZeroesThemOnRelease()
    {
        var go = new GameObject("Joystick");
        go.transform.position = new Vector3(500, 200, 0);
        var joystick = go.AddComponent<CustomJoystick>();
        joystick.stickMovement = new GameObject("Knob").transform;
        joystick.MovementRange = 0.1f;
        joystick.deadzone = 0.2f;
        joystick.horizontalAxisName = VehicleInputs.Left;
        joystick.verticalAxisName = VehicleInputs.Throttle;
        Host.Frame();

        // The press lands on the joystick's own position, then the drag moves 54 units left and 10
        // up; the test expects Left at 0.5 and Throttle still at 0, with the knob following the
        // pointer exactly.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(500, 200) });
        joystick.OnDrag(new PointerEventData { position = new Vector2(446, 210) });
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Left"), 3);
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Throttle"));
        Assert.Equal(new Vector3(446, 210, 0), joystick.stickMovement.position);

        // A drag 300 straight up puts Left back to 0 and drives Throttle to 1.
        joystick.OnDrag(new PointerEventData { position = new Vector2(500, 500) });
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Left"));
        Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Throttle"), 3);

        // Release is expected to zero the axes and return the knob to the joystick's position.
        joystick.OnPointerUp(new PointerEventData());
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Throttle"));
        Assert.Equal(new Vector3(500, 200, 0), joystick.stickMovement.position);
    }
}
