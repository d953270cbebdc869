/*
 * Tests for the vehicle controllers, driven the way a player or a mission would drive them. They
 * press CrossPlatformInputManager buttons or raise events on EventSystem.Instance, step time with
 * Host, and read the results from several places: AxisCarController inputs and body state,
 * VehicleAnimations normalized times, lists filled by UnityEvent and bus listeners, and the
 * private _controlType read through the ControlType extension. Vehicle builds a prefab-like
 * object, and Car, Parts and Data supply its rigidbody, animator layers and input bindings. The
 * animation-mixer, follow-fork and joint tool tests build their components directly. BusListener
 * lets a test subscribe to typed bus events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Director;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using Xunit;

public class VehiclesTests : GameTest
{
    /// <summary>
    /// Fixed frame length for the driving and operating tests, so ten frames equal 0.2 s.
    /// </summary>
    private const float Step = 0.02f;

    // A vehicle as its prefab holds it: built inactive, serialized fields set, then activated.
    private static GameObject Vehicle(string name, VehicleType type, VehicleControlType controlType, Action<GameObject> build)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        build(go);
        // Every controller on the object gets the same vehicle type and control type. Every
        // EventController is set to both listen and raise, so the vehicle joins the event bus as
        // soon as it is activated.
        foreach (var controller in go.GetComponents<VehicleControllerBase>())
        {
            Host.Set(controller, "_vehicleType", type);
            Host.Set(controller, "_controlType", controlType);
        }
        foreach (var events in go.GetComponents<EventController>())
        {
            Host.Set(events, "_isListen", true);
            Host.Set(events, "_isRaising", true);
        }
        go.SetActive(true);
        return go;
    }

    private static AxisCarController Car(GameObject go)
    {
        go.AddComponent<Rigidbody>();
        go.AddComponent<Drivetrain>();
        return go.AddComponent<AxisCarController>();
    }

    /// <summary>
    /// Adds one animator layer per state name, and each AnimatorPlayData gets its layer's index i.
    /// The index passed to Data and Part therefore selects the state at that position, so "Turret"
    /// in Parts(g, "Arm1", "Arm2", "Bucket", "Turret") is index 3.
    /// </summary>
    private static Animator Parts(GameObject go, params string[] states)
    {
        var animator = go.AddComponent<Animator>();
        Host.Set(animator, "m_LayerCount", states.Length);
        var playDatas = new AnimatorPlayData[states.Length];
        for (int i = 0; i < states.Length; i++)
        {
            playDatas[i] = new AnimatorPlayData(animator, states[i], i, 0f, 1f, 1f);
        }
        var animations = go.AddComponent<VehicleAnimations>();
        Host.Set(animations, "_animator", animator);
        Host.Set(animations, "_playDatas", playDatas);
        Host.Set(animations, "_isEnabled", true);
        return animator;
    }

    /// <summary>
    /// Binds a part to two inputs. The excavator test shows the first input moving the part forward
    /// and the second moving it back. The two flags are always false here, and arcadeTime is 0
    /// unless given.
    /// </summary>
    private static AnimationInputData Data(int index, float speed, VehicleInputs up, VehicleInputs down, float arcadeTime = 0f)
    {
        return new AnimationInputData(index, speed, false, false, up, down, arcadeTime);
    }

    /// <summary>
    /// Reads how far the part at that index has played. The tests treat 0 as fully back and 1 as
    /// fully forward.
    /// </summary>
    private static float Part(GameObject go, int index)
    {
        return go.GetComponent<VehicleAnimations>().GetNormalizedTime(index);
    }

    private static void Raise(BaseEvent e)
    {
        EventSystem.Instance.Raise(e);
    }

    [Fact]
    public void Driving_ButtonsReachTheCarWhileDrivable()
    {
        var states = new List<string>();
        AxisCarController car = null;
        var go = Vehicle("Bulldozer", VehicleType.Bulldozer, VehicleControlType.Drivable, g =>
        {
            car = Car(g);
            var controls = g.AddComponent<BulldozerController>();
            controls.OnControlStateChanged.AddListener((id, on) => states.Add(id + " " + on));
        });
        // After one frame a Drivable vehicle has a non-kinematic body.
        Host.Frame(Step);
        Assert.False(car.body.isKinematic);

        CrossPlatformInputManager.SetButtonDown("Throttle");
        CrossPlatformInputManager.SetButtonDown("Left");
        Host.Frames(2, Step);
        Assert.Equal(1f, car.throttle);
        // Left gives -1 steering. Brake stays 0 while throttle is held.
        Assert.Equal(-1f, car.steering);
        Assert.Equal(0f, car.brake);

        CrossPlatformInputManager.SetButtonUp("Throttle");
        CrossPlatformInputManager.SetButtonUp("Left");
        CrossPlatformInputManager.SetButtonDown("Brake");
        Host.Frames(2, Step);
        Assert.Equal(0f, car.throttle);
        Assert.Equal(1f, car.brake);
        CrossPlatformInputManager.SetButtonUp("Brake");
        Host.Frame(Step);
        // Only one True and one False were recorded across three presses. The state stayed on
        // while any of Throttle, Left or Brake was held and went off once Brake was released.
        Assert.Equal(new[] { "Bulldozer True", "Bulldozer False" }, states);

        // NotControllable makes the body kinematic and freezes its x and z positions. The throttle
        // button then no longer reaches the car, yet a new True entry is still recorded.
        go.GetComponent<BulldozerController>().SetControlType(VehicleControlType.NotControllable);
        Assert.True(car.body.isKinematic);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, car.body.constraints);
        CrossPlatformInputManager.SetButtonDown("Throttle");
        Host.Frames(2, Step);
        Assert.Equal(0f, car.throttle);
        Assert.Equal("Bulldozer True", states[states.Count - 1]);
    }

    [Fact]
    public void OperatingParts_HeldInputsMoveTheExcavatorOnlyWhileOpperatable()
    {
        // PlayerPrefs "Arcade" set to 1 picks the advanced controls, in which held buttons move
        // the parts directly. The arcade test shows that 1 turns the arcade toggle off and that
        // choosing arcade stores 0.
        PlayerPrefs.SetInt("Arcade", 1);
        var go = Vehicle("Excavator", VehicleType.Excavator, VehicleControlType.Opperatable, g =>
        {
            Parts(g, "Arm1", "Arm2", "Bucket", "Turret");
            var excavator = g.AddComponent<ExcavatorController>();
            excavator.Arm1 = Data(0, 10f, VehicleInputs.VehicleAction, VehicleInputs.Loader);
            excavator.TurretRotation = Data(3, 10f, VehicleInputs.Left, VehicleInputs.Right);
        });
        var animator = go.GetComponent<Animator>();

        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        CrossPlatformInputManager.SetButtonDown("Right");
        // Holding VehicleAction for ten 0.02 s frames moves Arm1 to 0.2. Right is the turret's
        // backward input, and the turret starts at 0, so it stays at 0.
        Host.Frames(10, Step);
        Assert.Equal(0.2f, Part(go, 0), 4);
        Assert.Equal(0f, Part(go, 3));
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        CrossPlatformInputManager.SetButtonUp("Right");
        Host.Frame(Step);
        // After release, layer 0 is held on the Arm1 state at 0.2 and layer 3 keeps full weight.
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Arm1"));
        Assert.Equal(0.2f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 4);
        Assert.Equal(1f, animator.GetLayerWeight(3));

        CrossPlatformInputManager.SetButtonDown("Loader");
        // Five frames of the backward input take the arm from 0.2 back to 0.1.
        Host.Frames(5, Step);
        Assert.Equal(0.1f, Part(go, 0), 4);

        // Once only Drivable is set, the still-held Loader button no longer moves the arm, which
        // stays at 0.1.
        go.GetComponent<ExcavatorController>().SetControlType(VehicleControlType.Drivable);
        Host.Frames(5, Step);
        Assert.Equal(0.1f, Part(go, 0), 4);
    }

    [Fact]
    public void OperatingParts_ForkliftLiftsInTwoStagesAndLowersBack()
    {
        PlayerPrefs.SetInt("Arcade", 1);
        var go = Vehicle("Forklift", VehicleType.Forklift, VehicleControlType.DrivableAndOpperatable, g =>
        {
            Parts(g, "Lift", "Mast");
            g.AddComponent<ForkliftController>().InputData = Data(0, 50f, VehicleInputs.VehicleAction, VehicleInputs.Loader);
        });

        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        // At speed 50, five frames raise the lift to 0.5 while the mast has not moved yet.
        Host.Frames(5, Step);
        Assert.Equal(0.5f, Part(go, 0), 4);
        Assert.Equal(0f, Part(go, 1));
        // Thirteen more frames cap the lift at 1, and only after that does the mast pass 0.5,
        // which is the two-stage order.
        Host.Frames(13, Step);
        Assert.Equal(1f, Part(go, 0));
        Assert.True(Part(go, 1) > 0.5f);

        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        CrossPlatformInputManager.SetButtonDown("Loader");
        // Forty frames with Loader held bring both the mast and the lift back to 0.
        Host.Frames(40, Step);
        Assert.Equal(0f, Part(go, 1));
        Assert.Equal(0f, Part(go, 0));
    }

    [Fact]
    public void OperatingParts_CementTruckTurnsTheDrumAndPoursThroughTheTube()
    {
        PlayerPrefs.SetInt("Arcade", 1);
        var poured = new List<string>();
        var fx = new GameObject("CementFX").AddComponent<ParticleSystem>();
        var go = Vehicle("CementTruck", VehicleType.CementTruck, VehicleControlType.DrivableAndOpperatable, g =>
        {
            Parts(g, "Drum");
            var truck = g.AddComponent<CementTruckController>();
            truck.InputData = Data(0, 1f, VehicleInputs.Loader, VehicleInputs.Left);
            truck.cementTube = new GameObject("Tube").transform;
            truck.cementFX = new[] { fx };
            truck.tubeSpeed = 90f;
            truck.CementStart.AddListener(() => poured.Add("start"));
            truck.CementEnd.AddListener(() => poured.Add("end"));
        });
        var tube = go.GetComponent<CementTruckController>().cementTube;

        // One 0.1 s frame of Loader turns the drum, and the same frame's VehicleAction tap starts
        // the pour.
        CrossPlatformInputManager.SetButtonDown("Loader");
        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        Host.Frame(0.1f);
        CrossPlatformInputManager.SetButtonUp("Loader");
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frames(9, 0.1f);
        // The drum moved only while Loader was held, so after the other nine frames it rests at
        // 0.1.
        Assert.Equal(0.1f, Part(go, 0), 3);

        Assert.Equal(new[] { "start" }, poured);
        // CementStart fired once, and within 1 s the tube has turned to 90 degrees at tubeSpeed
        // 90.
        Assert.Equal(90f, tube.localEulerAngles.y, 3);
        Host.Frames(5, 0.1f);
        // Five more frames of pouring add no second start, and the particles keep playing.
        Assert.Equal(new[] { "start" }, poured);
        Assert.True(fx.isPlaying);

        // A second tap ends the pour. Within 1.2 s the end event fires, the particles stop, and
        // the tube is back at 0.
        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        Host.Frame(0.1f);
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frames(12, 0.1f);
        Assert.Equal(new[] { "start", "end" }, poured);
        Assert.False(fx.isPlaying);
        Assert.Equal(0f, tube.localEulerAngles.y, 3);
    }

    [Fact]
    public void OperatingParts_DumpTruckRaisesTheBedAndDumpsPastItsThreshold()
    {
        var dumped = new List<string>();
        var sandFx = new GameObject("SandFX");
        var go = Vehicle("DumpTruck", VehicleType.DumpTruck, VehicleControlType.Opperatable, g =>
        {
            // A one-texel alpha brush with full alpha lets TerrainModifier exist under the truck.
            // After the first frame its object is inactive until dumping starts.
            Parts(g, "Bed", "Hatch");
            var brush = new GameObject("Modifier");
            brush.transform.SetParent(g.transform, false);
            var alpha = brush.AddComponent<BakedAlphaArray>();
            alpha.texRes = 1;
            alpha.alphaShapeFlat = new[] { 1f };
            brush.AddComponent<TerrainModifier>();
            var truck = g.AddComponent<DumpTruckController>();
            truck.InputDataDump = Data(0, 1f, VehicleInputs.VehicleAction, VehicleInputs.VehicleAction);
            truck.InputDataHatch = Data(1, 1f, VehicleInputs.VehicleAction, VehicleInputs.VehicleAction);
            truck.SandMesh = new GameObject("Sand").transform;
            truck.SandFX = sandFx;
            truck.DumpingStart.AddListener(() => dumped.Add("start"));
            truck.DumpingEnd.AddListener(() => dumped.Add("end"));
        });
        var truckController = go.GetComponent<DumpTruckController>();
        var modifier = go.GetComponentInChildren<TerrainModifier>(true).gameObject;
        Host.Frame(0.1f);
        Assert.False(modifier.activeSelf);

        // The VehicleAction tap starts raising the bed. At 4.9 s nothing has dumped, and by 5.1 s
        // the threshold is passed.
        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        Host.Frame(0.1f);
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frames(48, 0.1f);
        Assert.Empty(dumped);
        Host.Frames(2, 0.1f);
        Assert.Equal(new[] { "start" }, dumped);
        // Dumping activates both the terrain modifier and the sand effect.
        Assert.True(modifier.activeSelf && sandFx.activeSelf);

        // Progress 0.25 scales the sand mesh depth to 1 - 0.25 = 0.75.
        truckController.OnDumpTruckProgress(0.25f);
        Assert.Equal(0.75f, truckController.SandMesh.localScale.z, 3);
        // Completing the dump turns the modifier off, and over the following 6 s the bed part
        // reads 0.98.
        truckController.OnDumpingComplete();
        Assert.False(modifier.activeSelf);
        Host.Frames(60, 0.1f);
        Assert.Equal(0.98f, Part(go, 0), 3);

        // Another tap brings the bed back down, which fires DumpingEnd and hides the sand effect.
        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        Host.Frame(0.1f);
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frames(60, 0.1f);
        Assert.Equal(new[] { "start", "end" }, dumped);
        Assert.False(sandFx.activeSelf);
    }

    /// <summary>
    /// Builds an arcade slider that writes the Loader axis without inversion, plus a loader whose
    /// three parts differ only in arcadeTime: 0, 0.25 and 0.75. The arcade tests show these delays
    /// making the parts start one after another while the slider is held.
    /// </summary>
    private static GameObject ArcadeLoader(out ArcadeSlider slider)
    {
        var sliderObject = new GameObject("ArcadeSlider");
        sliderObject.SetActive(false);
        slider = sliderObject.AddComponent<ArcadeSlider>();
        var arcade = sliderObject.AddComponent<ArcadeControls>();
        arcade.horizontalAxisName = VehicleInputs.Loader;
        arcade.Invert = false;
        sliderObject.SetActive(true);

        return Vehicle("Loader", VehicleType.Loader, VehicleControlType.Opperatable, g =>
        {
            Parts(g, "Arm", "Bucket", "Move");
            var loader = g.AddComponent<LoaderController>();
            loader.Arm = Data(0, 1f, VehicleInputs.Left, VehicleInputs.Left, 0f);
            loader.Bucket = Data(1, 1f, VehicleInputs.Left, VehicleInputs.Left, 0.25f);
            loader.LoaderMovement = Data(2, 1f, VehicleInputs.Left, VehicleInputs.Left, 0.75f);
        });
    }

    [Fact]
    public void ArcadeControls_ChoiceIsSavedAndTheSliderDrivesThePartsInTurn()
    {
        PlayerPrefs.SetInt("Arcade", 1);
        var panels = new GameObject("Panels");
        panels.SetActive(false);
        var use = panels.AddComponent<UseArcadeControls>();
        use.ArcadeControls = new GameObject("Arcade");
        use.AdvancedControls = new GameObject("Advanced");
        panels.SetActive(true);
        var setter = new GameObject("Toggle").AddComponent<SetArcadeControls>();
        setter.toggle = setter.gameObject.AddComponent<Toggle>();
        setter.toggle.isOn = true;
        // With "Arcade" at 1 the first frame clears the toggle and shows only the advanced panel.
        Host.Frame();
        Assert.False(setter.toggle.isOn);
        Assert.True(use.AdvancedControls.activeSelf);
        Assert.False(use.ArcadeControls.activeSelf);

        // Choosing arcade stores 0 and swaps which panel is active.
        setter.UseArcadeControls(true);
        Assert.Equal(0, PlayerPrefs.GetInt("Arcade"));
        Assert.True(use.ArcadeControls.activeSelf);
        Assert.False(use.AdvancedControls.activeSelf);

        ArcadeSlider slider;
        var go = ArcadeLoader(out slider);
        slider.value = 1f;
        // A slider value of 1 is read back at once as a Loader axis of 1.
        Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Loader"));
        // After 0.2 s only the arm, with no delay, has moved. By 0.5 s the bucket (0.25) has
        // moved, and by 0.9 s the loader movement (0.75) has moved too.
        Host.Frames(2, 0.1f);
        Assert.True(Part(go, 0) > 0f);
        Assert.Equal(0f, Part(go, 1));
        Host.Frames(3, 0.1f);
        Assert.True(Part(go, 1) > 0f);
        Assert.Equal(0f, Part(go, 2));
        Host.Frames(4, 0.1f);
        Assert.True(Part(go, 2) > 0f);

        // Releasing the pointer puts the slider back at its middle, 0.5, and the axis to 0, so the
        // arm stops where it is.
        slider.OnPointerUp(null);
        Assert.Equal(0.5f, slider.value);
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Loader"));
        float arm = Part(go, 0);
        Host.Frames(3, 0.1f);
        Assert.Equal(arm, Part(go, 0));
    }

    [Fact]
    public void ArcadeControls_ChangingDirectionRestartsTheHoldDelay()
    {
        ArcadeSlider slider;
        var go = ArcadeLoader(out slider);
        // All parts start at 0.5 so they have room to move either way.
        foreach (var playData in go.GetComponent<VehicleAnimations>().PlayDatas)
        {
            playData.SetNormalizedTime(0.5f);
        }
        slider.value = 1f;
        Host.Frames(5, 0.1f);
        float arm = Part(go, 0);
        float bucket = Part(go, 1);
        Assert.True(bucket > 0.5f);

        // Moving the slider to the other end reverses the arm within 0.2 s. The bucket stays put
        // at first because its 0.25 s delay starts again.
        slider.value = 0f;
        Host.Frames(2, 0.1f);
        Assert.True(Part(go, 0) < arm);
        Assert.Equal(bucket, Part(go, 1));
        // By 0.4 s the bucket's restarted delay has passed, and it moves back as well.
        Host.Frames(2, 0.1f);
        Assert.True(Part(go, 1) < bucket);
    }

    [Fact]
    public void ControlTypes_EventsReachTheNamedVehicleOrAll()
    {
        var panel = new GameObject("VehicleUI");
        // UISwitcher later puts its panel clones under the object with this tag.
        panel.tag = "VehicleUIPanel";
        var changed = new List<ControTypeChangedEvent>();
        new GameObject("Listener").AddComponent<BusListener>().Hear<ControTypeChangedEvent>(changed.Add);
        AxisCarController car = null;
        var dozer = Vehicle("Bulldozer", VehicleType.Bulldozer, VehicleControlType.NotControllable, g =>
        {
            car = Car(g);
            var controls = g.AddComponent<BulldozerController>();
            var events = g.AddComponent<VehicleControllerEvents>();
            controls.OnControlTypeChanged.AddListener(events.OnControlTypeChanged);
            events.OnControlReleased.AddListener(controls.ReleaseControls);
            var switcher = g.AddComponent<UISwitcher>();
            switcher.drivePanel = new GameObject("DrivePanel");
            switcher.operatePanel = new GameObject("OperatePanel");
        });
        // The second vehicle uses a BulldozerController too but is named Excavator, so events
        // aimed at "Bulldozer" must not reach it.
        var other = Vehicle("Excavator", VehicleType.Excavator, VehicleControlType.NotControllable, g =>
        {
            g.AddComponent<BulldozerController>();
            g.AddComponent<VehicleControllerEvents>();
        });
        var dozerControls = dozer.GetComponent<BulldozerController>();
        var excavatorControls = other.GetComponent<BulldozerController>();
        Host.Frame(Step);
        // The first frame announces the dozer's starting control type on the bus.
        Assert.Equal("Bulldozer", changed[0].ID);
        Assert.Equal(VehicleControlType.NotControllable, changed[0].ControlType);

        // A change aimed at "Bulldozer" reaches only that vehicle. It makes the body dynamic and
        // sends a second change event.
        Raise(new ChangeControlTypeEvent(VehicleControlType.Drivable, "Bulldozer"));
        Assert.Equal(VehicleControlType.Drivable, dozerControls.ControlType());
        Assert.Equal(VehicleControlType.NotControllable, excavatorControls.ControlType());
        Assert.False(car.body.isKinematic);
        Assert.Equal(2, changed.Count);
        Assert.Equal(VehicleControlType.Drivable, changed[1].ControlType);

        // A toggle with a null ID reaches both vehicles. Drivable plus Opperatable gives
        // DrivableAndOpperatable, and the excavator gains only the Opperatable bit, which the mask
        // keeps while dropping any other bits.
        Raise(new ToggleControlTypeEvent(VehicleControlType.Opperatable, null));
        Assert.Equal(VehicleControlType.DrivableAndOpperatable, dozerControls.ControlType());
        Assert.Equal(VehicleControlType.Opperatable, excavatorControls.ControlType() & VehicleControlType.DrivableAndOpperatable);
        Host.Frame(Step);
        // With both flags set, the switcher adds the drive panel clone first and the operate panel
        // clone second.
        Assert.Equal(2, panel.transform.childCount);
        Assert.Equal("DrivePanel(Clone)", panel.transform.GetChild(0).name);
        Assert.Equal("OperatePanel(Clone)", panel.transform.GetChild(1).name);

        car.SetThrottle(1f);
        // Releasing through VehicleControllerEvents reaches BulldozerController.ReleaseControls
        // through the listener added above, and that zeroes the throttle set just before.
        dozer.GetComponent<VehicleControllerEvents>().ReleaseControls();
        Host.Frame(Step);
        Assert.Equal(0f, car.throttle);

        var change = new GameObject("Change").AddComponent<VehicleChangeEvents>();
        Host.Set(change, "_isRaising", true);
        // No vehicle is named here, and the excavator, which was Opperatable, becomes Drivable.
        change.ChangeControlType(VehicleControlType.Drivable);
        Assert.Equal(VehicleControlType.Drivable, excavatorControls.ControlType());

        var uncontrollable = new GameObject("Mission").AddComponent<SetVehiclesUncontrollable>();
        Host.Set(uncontrollable, "_isRaising", true);
        // The mission component makes every vehicle NotControllable, so the dozer's body goes
        // kinematic again.
        uncontrollable.SetUncontrollable();
        Assert.Equal(VehicleControlType.NotControllable, dozerControls.ControlType());
        Assert.Equal(VehicleControlType.NotControllable, excavatorControls.ControlType());
        Assert.True(car.body.isKinematic);
    }

    [Fact]
    public void ControlTypes_FlagsGateDrivingAndOperatingAndToggleBack()
    {
        PlayerPrefs.SetInt("Arcade", 1);
        AxisCarController car = null;
        var go = Vehicle("Excavator", VehicleType.Excavator, VehicleControlType.Opperatable, g =>
        {
            car = Car(g);
            Parts(g, "Arm1");
            g.AddComponent<ExcavatorController>().Arm1 = Data(0, 10f, VehicleInputs.VehicleAction, VehicleInputs.Loader);
        });
        var excavator = go.GetComponent<ExcavatorController>();
        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        CrossPlatformInputManager.SetButtonDown("Throttle");
        Host.Frames(3, Step);
        // With only Opperatable set, the held Throttle is ignored while the arm moves.
        Assert.Equal(0f, car.throttle);
        Assert.True(Part(go, 0) > 0f);

        excavator.ToggleControlType(VehicleControlType.Drivable);
        Assert.Equal(VehicleControlType.DrivableAndOpperatable, excavator.ControlType());
        float arm = Part(go, 0);
        Host.Frames(3, Step);
        Assert.Equal(1f, car.throttle);
        Assert.True(Part(go, 0) > arm);

        // Clearing Opperatable freezes the arm at its current value while driving continues.
        excavator.ToggleControlType(VehicleControlType.Opperatable);
        arm = Part(go, 0);
        Host.Frames(3, Step);
        Assert.Equal(1f, car.throttle);
        Assert.Equal(arm, Part(go, 0));

        // The two toggles set Opperatable back and clear Drivable, which leaves the excavator as
        // it started.
        excavator.ToggleControlType(VehicleControlType.Opperatable);
        excavator.ToggleControlType(VehicleControlType.Drivable);
        Assert.Equal(VehicleControlType.Opperatable, excavator.ControlType());
    }

    [Fact]
    public void InputEdges_ATapWithinOneFrameIsSeenAsDownAndUpAndRestartsTheSteeringRamp()
    {
        AxisCarController car = null;
        Vehicle("Bulldozer", VehicleType.Bulldozer, VehicleControlType.Drivable, g =>
        {
            car = Car(g);
            car.useSteeringAnimCurve = true;
            // A straight curve from (0, 0) to (1, 1) makes steering rise evenly with hold time.
            car.steerSpeedCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
            g.AddComponent<BulldozerController>();
        });
        Host.Frame(Step);
        CrossPlatformInputManager.SetButtonDown("Right");
        Host.Frames(26, Step);
        // Twenty-six frames of holding Right bring steering to 0.5.
        Assert.Equal(0.5f, car.steering, 3);

        // Pressing and releasing Left before any frame still counts as both a press and a release,
        // and it restarts the steering ramp.
        CrossPlatformInputManager.SetButtonDown("Left");
        CrossPlatformInputManager.SetButtonUp("Left");
        Host.Frames(2, Step);
        // The ramp starts again from 0 toward the still-held Right. It reads 0.02 after two frames
        // and 0.22 after ten more, which is 0.02 per 0.02 s frame.
        Assert.Equal(0.02f, car.steering, 3);
        Host.Frames(10, Step);
        Assert.Equal(0.22f, car.steering, 3);
    }

    [Fact]
    public void VehicleEvents_TrucksAndMachinesRaiseTheirStartAndEndEvents()
    {
        var heard = new List<string>();
        var listener = new GameObject("Listener").AddComponent<BusListener>();
        listener.Hear<DumpingStartEvent>(e => heard.Add("dump start"));
        listener.Hear<DumpingEndEvent>(e => heard.Add("dump end"));
        listener.Hear<CementStartEvent>(e => heard.Add("cement start"));
        listener.Hear<CementEndEvent>(e => heard.Add("cement end"));
        listener.Hear<ForkLiftAtBeginEvent>(e => heard.Add(e.AnimationName + " " + e.State));
        listener.Hear<ForkLiftAtEndEvent>(e => heard.Add(e.AnimationName + " " + e.State));
        listener.Hear<BucketIsOpenEvent>(e => heard.Add(e.AnimationName + " " + e.State));
        listener.Hear<BucketIsClosedEvent>(e => heard.Add(e.AnimationName + " " + e.State));
        var progress = new List<float>();
        var dump = Vehicle("DumpTruck", VehicleType.DumpTruck, VehicleControlType.Drivable, g =>
        {
            g.AddComponent<BulldozerController>();
            var events = g.AddComponent<DumpTruckEvents>();
            events.DumpProgress.AddListener(progress.Add);
            events.DumpingComplete.AddListener(() => heard.Add("dump complete"));
        });
        var cement = Vehicle("CementTruck", VehicleType.CementTruck, VehicleControlType.Drivable, g => g.AddComponent<CementTruckEvents>());
        var fork = Vehicle("Forklift", VehicleType.Forklift, VehicleControlType.Drivable, g => g.AddComponent<ForkLiftEvents>());
        var excavator = Vehicle("Excavator", VehicleType.Excavator, VehicleControlType.Drivable, g => g.AddComponent<ExcavatorEvents>());
        var ui = new GameObject("DumpUI");
        ui.SetActive(false);
        Host.Set(ui.AddComponent<UIControlsEvents>(), "_isListen", true);
        ui.SetActive(true);
        ui.GetComponent<UIControlsEvents>().DumpingComplete.AddListener(() => heard.Add("ui complete"));

        dump.GetComponent<DumpTruckEvents>().DumpingStart();
        // The progress event reaches the dump truck's DumpProgress, which is why progress holds
        // exactly 0.25.
        Raise(new DumpingProgressEvent(0.25f));
        Raise(new DumpingCompleteEvent());
        dump.GetComponent<DumpTruckEvents>().DumpingEnd();
        cement.GetComponent<CementTruckEvents>().CementStart();
        cement.GetComponent<CementTruckEvents>().CementEnd();
        fork.GetComponent<ForkLiftEvents>().ForkIsAtBegin();
        fork.GetComponent<ForkLiftEvents>().ForkIsAtEnd();
        excavator.GetComponent<ExcavatorEvents>().BucketIsOpen();
        excavator.GetComponent<ExcavatorEvents>().BucketIsClosed();
        // Begin and open events carry state 0, end and closed carry 1, and each carries its
        // machine's animation name. The completion event reaches both the truck and the UI
        // listener.
        Assert.Equal(new[] { "dump start", "dump complete", "ui complete", "dump end", "cement start", "cement end",
            "ForkLift 0", "ForkLift 1", "Excavator 0", "Excavator 1" }, heard);
        Assert.Equal(new[] { 0.25f }, progress);

        // The truck is now inactive: the control type change aimed at it leaves it Drivable, and
        // only one completion listener adds an entry, so the count goes from 10 to 11.
        dump.SetActive(false);
        Raise(new ChangeControlTypeEvent(VehicleControlType.Opperatable, "DumpTruck"));
        Raise(new DumpingCompleteEvent());
        Assert.Equal(VehicleControlType.Drivable, dump.GetComponent<BulldozerController>().ControlType());
        Assert.Equal(11, heard.Count);
    }

    /// <summary>
    /// Builds an inactive forklift with two mixers, each holding a clip, and records each begin and
    /// end callback. Activation comes last, after the mixers and listeners are set.
    /// </summary>
    private static ForkLiftAnimations Forklift(out List<string> reached)
    {
        var ends = new List<string>();
        var go = new GameObject("Forklift");
        go.SetActive(false);
        go.AddComponent<Animator>();
        var forklift = go.AddComponent<ForkLiftAnimations>();
        var mixers = new[] { new AnimationMixer(), new AnimationMixer() };
        mixers[0].SetAnimationClip(new AnimationClip());
        mixers[1].SetAnimationClip(new AnimationClip());
        Host.Set(forklift, "_mixers", mixers);
        forklift.OnBeginReached.AddListener(() => ends.Add("begin"));
        forklift.OnEndReached.AddListener(() => ends.Add("end"));
        go.SetActive(true);
        reached = ends;
        return forklift;
    }

    [Fact]
    public void TestEvents_MoveTheForkliftUpDownAndBack()
    {
        List<string> reached;
        var forklift = Forklift(out reached);
        var test = new GameObject("TestEvents");
        test.SetActive(false);
        var events = test.AddComponent<TestEvents>();
        events.RaiseEvents = true;
        test.SetActive(true);

        events.ForkLiftUp();
        Host.Frames(50);
        Assert.Equal(0.5f, forklift.Mixers[0].Input, 3);
        events.ForkLiftResetToZero();
        Host.Frames(20);
        Assert.Equal(0.5f, forklift.Mixers[0].Input, 3);
        events.ForkLiftDown();
        Host.Frames(60);
        // Lowering for 60 frames brings the first mixer's input to 0 and reports the bottom once.
        // The top was never reached, so no end is recorded.
        Assert.Equal(0f, forklift.Mixers[0].Input);
        Assert.Equal(new[] { "begin" }, reached);
    }

    [Fact]
    public void AnimationMixing_ForkliftWeightsBothMixersAndReportsBeginAndEnd()
    {
        List<string> reached;
        var forklift = Forklift(out reached);
        // The first mixer's playable is the animator's root. The second mixer feeds its input 1,
        // and the first mixer's clip feeds its input 0.
        var root = forklift.Mixers[0].Playable;
        Assert.Same(root, forklift.Animator.playable);
        Assert.Same(forklift.Mixers[1].Playable, root.GetInput(1));
        Assert.Same(forklift.Mixers[0].Clip, ((AnimationClipPlayable)root.GetInput(0)).clip);

        // Going up fills the root weight first: after 150 frames it is 1 and the second mixer is
        // only halfway.
        forklift.GoUp();
        Host.Frames(150);
        Assert.Equal(1f, root.GetInputWeight(0), 3);
        Assert.Equal(0.5f, forklift.Mixers[1].Playable.GetInputWeight(0), 2);
        // After another 100 frames the second mixer is full, and the top is reported once.
        Host.Frames(100);
        Assert.Equal(1f, forklift.Mixers[1].Playable.GetInputWeight(0));
        Assert.Equal(new[] { "end" }, reached);

        // Going down for 250 frames empties both weights and reports the bottom once.
        forklift.GoDown();
        Host.Frames(250);
        Assert.Equal(0f, root.GetInputWeight(0));
        Assert.Equal(0f, forklift.Mixers[1].Playable.GetInputWeight(0), 3);
        Assert.Equal(new[] { "end", "begin" }, reached);
    }

    [Fact]
    public void AnimationMixing_LoaderBoomAndTestComponentsPlayTheirLayers()
    {
        var go = new GameObject("Loader");
        go.SetActive(false);
        var animator = go.AddComponent<Animator>();
        Host.Set(animator, "m_LayerCount", 4);
        var loader = go.AddComponent<LoaderAnimations>();
        var mixer = new AnimationMixer();
        mixer.SetAnimationClip(new AnimationClip());
        Host.Set(loader, "_mixers", new[] { mixer });
        var test = go.AddComponent<AnimationTest5>();
        test.Animator = animator;
        test.Input2 = 0.25f;
        test.EnabledInput4 = false;
        go.SetActive(true);

        // Thirty frames of GoUp bring the boom mixer's weight to 0.3.
        loader.GoUp();
        Host.Frames(30);
        Assert.Equal(0.3f, mixer.Playable.GetInputWeight(0), 3);
        // In debugging mode, Value is written straight to the weight on the next frame, so it
        // jumps from 0.3 to 0.9.
        loader.SetDebugging(true);
        loader.Value = 0.9f;
        Host.Frame();
        Assert.Equal(0.9f, mixer.Playable.GetInputWeight(0), 3);
        // The test component plays Move on layer 2 and holds layer 1 at Input2 (0.25). Layer 3
        // does not play Move because EnabledInput4 is false.
        Assert.True(animator.GetCurrentAnimatorStateInfo(2).IsName("Move"));
        Assert.Equal(0.25f, animator.GetCurrentAnimatorStateInfo(1).normalizedTime);
        Assert.False(animator.GetCurrentAnimatorStateInfo(3).IsName("Move"));
    }

    [Fact]
    public void AnimationMixing_FollowForkTracksAtItsSpeedAndTheTestTogglesControl()
    {
        var fork = new GameObject("Fork").transform;
        fork.position = new Vector3(0f, 1f, 0f);
        var follower = new GameObject("Pallet");
        follower.SetActive(false);
        var follow = follower.AddComponent<FollowFork>();
        Host.Set(follow, "_toFollow", fork);
        Host.Set(follow, "_speed", 2f);
        follower.SetActive(true);
        Host.Frame(Step);
        Host.Frames(5, Step);
        // The 0.2 reading after six frames equals 5 × 0.02 × speed 2.
        Assert.Equal(0.2f, follower.transform.position.y, 4);
        Host.Frames(50, Step);
        // After 50 more frames the pallet sits at the fork's height of 1 and does not pass it.
        Assert.Equal(1f, follower.transform.position.y, 4);

        var go = Vehicle("Bulldozer", VehicleType.Bulldozer, VehicleControlType.Drivable, g => g.AddComponent<BulldozerController>());
        var test = go.AddComponent<VehicleControllerTest>();
        var controls = go.GetComponent<BulldozerController>();
        // Each call toggles one flag or clears both: Drivable becomes DrivableAndOpperatable, then
        // Opperatable, then NotControllable.
        test.ToggleOpperatable();
        Assert.Equal(VehicleControlType.DrivableAndOpperatable, controls.ControlType());
        test.ToggleDrivable();
        Assert.Equal(VehicleControlType.Opperatable, controls.ControlType());
        test.SetToNotControllable();
        Assert.Equal(VehicleControlType.NotControllable, controls.ControlType());
    }

    [Fact]
    public void JointTool_SavesAJointsSettingsAndLoadsThemOntoANewJoint()
    {
        // A unique temporary folder with an Assets directory becomes the working directory,
        // because the save writes Assets/Test.txt relative to it.
        string folder = Path.Combine(Path.GetTempPath(), "joint-tool-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Assets"));
        string previous = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            var go = new GameObject("Rope");
            var joint = go.AddComponent<ConfigurableJoint>();
            joint.anchor = new Vector3(1f, 2f, 3f);
            joint.yMotion = ConfigurableJointMotion.Limited;
            joint.linearLimit = new SoftJointLimit { limit = 4f, bounciness = 0.5f };
            joint.slerpDrive = new JointDrive { positionSpring = 10f, maximumForce = 20f };
            joint.targetRotation = Quaternion.Euler(0f, 90f, 0f);
            joint.breakForce = 300f;
            joint.autoConfigureConnectedAnchor = false;
            go.AddComponent<ConfigurableJointHelper>();
            var tool = go.AddComponent<JointHelperConfiguration>();
            tool.Configuration = new TextAsset("");

            tool.SaveConfigurationData();
            Assert.True(File.Exists(Path.Combine(folder, "Assets", "Test.txt")));
            // Loading adds a second ConfigurableJoint instead of changing the first. That is why
            // the loaded joint is component index 1.
            tool.LoadConfigurationData();

            var loaded = go.GetComponents<ConfigurableJoint>()[1];
            Assert.Equal(joint.anchor, loaded.anchor);
            Assert.Equal(ConfigurableJointMotion.Limited, loaded.yMotion);
            // Settings that were never changed come back at their defaults: xMotion stays Free and
            // breakTorque stays infinite.
            Assert.Equal(ConfigurableJointMotion.Free, loaded.xMotion);
            Assert.Equal(4f, loaded.linearLimit.limit);
            Assert.Equal(0.5f, loaded.linearLimit.bounciness);
            Assert.Equal(20f, loaded.slerpDrive.maximumForce);
            Assert.Equal(90f, loaded.targetRotation.eulerAngles.y, 3);
            Assert.Equal(300f, loaded.breakForce);
            Assert.Equal(float.PositiveInfinity, loaded.breakTorque);
            Assert.False(loaded.autoConfigureConnectedAnchor);
        }
        finally
        {
            // The working directory is restored before the folder is deleted, even if an assert
            // failed.
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// A listener on the event bus, as a scene's listening component would be.
    /// </summary>
    public class BusListener : EventController
    {
        /// <summary>
        /// Turns on listening and subscribes heard to events of type T, so one listener object can
        /// collect several event types.
        /// </summary>
        public void Hear<T>(Action<T> heard) where T : BaseEvent
        {
            _isListen = true;
            AddListener<T>(e => heard(e));
        }
    }
}

internal static class ControlTypeExtensions
{
    /// <summary>
    /// Reads the private _controlType field through reflection. The lookup uses
    /// VehicleControllerBase rather than the controller's runtime type, because reflection on a
    /// derived type does not return a base class's private fields.
    /// </summary>
    public static VehicleControlType ControlType(this VehicleControllerBase controller)
    {
        return (VehicleControlType)typeof(VehicleControllerBase).GetField("_controlType",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller);
    }
}
