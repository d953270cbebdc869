/*
 * Exercises the game's camera components with xUnit. Each test makes a camera tagged MainCamera
 * and adds components to it. It then feeds them touches, rigidbody velocities, pointer events or
 * ChangeControlTypeEvents, runs frames through Host, and checks the camera's transform, its field
 * of view or the fields the components were handed. Near compares positions reached by smoothing
 * within 0.01. The config test compares exactly with Assert.Equal, since no frame runs in it.
 */
using Stubs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Events.Impl;
using Xunit;

public class CameraTests : GameTest
{
    private static Camera MainCamera(Vector3 position)
    {
        var go = new GameObject("Main Camera");
        // The tag is what Camera.main looks up, so components that look for the main camera find
        // this one.
        go.tag = "MainCamera";
        go.transform.position = position;
        return go.AddComponent<Camera>();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares by distance with a 0.01 tolerance; the message prints both vectors through
        // Vector3.ToString.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void FaceCameras_TurnBillboardsTowardTheMainCamera()
    {
        // With the camera at (0,10,10) and both objects at the origin, FaceCamera should point its
        // forward straight at the camera, (0,0.707,0.707). FaceCameraY should stay upright and
        // turn only about Y, which leaves its forward along +Z.
        MainCamera(new Vector3(0, 10, 10));
        var full = new GameObject("Label").AddComponent<FaceCamera>();
        var upright = new GameObject("Sign").AddComponent<FaceCameraY>();

        Host.Frame();

        Near(new Vector3(0, 10, 10).normalized, full.transform.forward);
        Near(Vector3.forward, upright.transform.forward);
        Near(Vector3.up, upright.transform.up);
    }

    [Fact]
    public void PinchZoom_ChangesFieldOfViewWithinItsLimitsOrOrthoSizeAboveItsFloor()
    {
        var camera = MainCamera(Vector3.zero);
        camera.gameObject.AddComponent<PinchZoom>();
        // The touches are now 200 pixels apart, having moved from 110 and 290, which were 180
        // apart, so they spread by 20 pixels in this frame.
        Host.Touches.Add(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-10, 0) });
        Host.Touches.Add(new Touch { position = new Vector2(300, 0), deltaPosition = new Vector2(10, 0) });

        // One frame brings the field of view to 50. Three more frames of the same pinch stop at
        // 30, the lower limit.
        Host.Frame();
        Assert.Equal(50f, camera.fieldOfView, 3);
        Host.Frames(3);
        Assert.Equal(30f, camera.fieldOfView, 3);

        // In orthographic mode the same pinch shrinks orthographicSize down to its floor of 0.1
        // and leaves fieldOfView at 30.
        camera.orthographic = true;
        Host.Frame();
        Assert.Equal(0.1f, camera.orthographicSize, 3);
        Assert.Equal(30f, camera.fieldOfView, 3);
    }

    [Fact]
    public void CarCameras_FollowsTargetAndSwitchesToMovingSettingsAboveTheSwitchVelocity()
    {
        var cameras = MainCamera(Vector3.zero).gameObject.AddComponent<CarCameras>();
        var car = new GameObject("Car");
        car.transform.position = new Vector3(5, 0, 5);
        var body = car.AddComponent<Rigidbody>();
        cameras.Target = car.transform;
        cameras.VehicleRigidBody = body;
        // At rest the camera should settle 10 behind and 2 above the car at (5,0,5), which is
        // (5,2,-5); the moving settings give (5,4,-15).
        cameras.StationarySettings = new CameraSettings { distance = 10, height = 2, pitchAngle = 0 };
        cameras.MovingSettings = new CameraSettings { distance = 20, height = 4, pitchAngle = 0 };
        cameras.SwitchCameraAtVelocity = 2;
        cameras.SwitchSpeed = 2;

        // The long run of frames lets the smoothed follow settle. The flattened forward must point
        // along +Z, the way the car faces.
        Host.Frames(300, 0.05f);
        Near(new Vector3(5, 2, -5), cameras.transform.position);
        Near(Vector3.forward, new Vector3(cameras.transform.forward.x, 0, cameras.transform.forward.z).normalized);

        // A speed of 3 is above the switch velocity of 2, so the moving settings take over; 1
        // brings back the stationary ones.
        body.velocity = new Vector3(0, 0, 3);
        Host.Frames(300, 0.05f);
        Near(new Vector3(5, 4, -15), cameras.transform.position);

        body.velocity = new Vector3(0, 0, 1);
        Host.Frames(300, 0.05f);
        Near(new Vector3(5, 2, -5), cameras.transform.position);
    }

    [Fact]
    public void MouseOrbitImproved_KeepsTheCameraBehindTheTargetWithinItsDistanceLimits()
    {
        var orbit = MainCamera(Vector3.zero).gameObject.AddComponent<MouseOrbitImproved>();
        orbit.target = new GameObject("Crane").transform;
        orbit.target.position = new Vector3(5, 0, 0);
        orbit.offset = new Vector3(0, 1, 0);
        orbit.distanceMin = 2;
        orbit.distanceMax = 15;
        // Distance 30 is beyond distanceMax 15, so with no rotation the camera lands at
        // (5,0,0)+(0,1,0)-(0,0,15) = (5,1,-15).
        orbit.distance = 30;

        Host.Frame();
        Near(new Vector3(5, 1, -15), orbit.transform.position);

        // Turned 90 degrees about Y, the camera looks along +X, and distance 1 is raised to
        // distanceMin 2: (5,1,0)-(2,0,0) = (3,1,0).
        orbit.transform.rotation = Quaternion.Euler(0, 90, 0);
        orbit.distance = 1;
        Host.Frame();
        Near(new Vector3(3, 1, 0), orbit.transform.position);
    }

    private static GameObject Vehicle(VehicleType type, Vector3 position)
    {
        var vehicle = new GameObject(type.ToString());
        // The vehicle stays inactive so that _vehicleType and the config fields are in place
        // before its components wake; each caller activates it.
        vehicle.SetActive(false);
        vehicle.transform.position = position;
        Host.Set(vehicle.AddComponent<VehicleControllerBase>(), "_vehicleType", type);
        vehicle.AddComponent<Rigidbody>();
        return vehicle;
    }

    private static T Config<T>(GameObject vehicle) where T : EventController
    {
        var config = vehicle.AddComponent<T>();
        Host.Set(config, "_isListen", true);
        return config;
    }

    private static Transform CameraPos(GameObject vehicle)
    {
        var pos = new GameObject("CameraPos").transform;
        pos.SetParent(vehicle.transform);
        // Each camera point sits 3 up and 8 back from its vehicle, so the truck's is at (10,3,-8)
        // and the excavator's at (0,3,22).
        pos.localPosition = new Vector3(0, 3, -8);
        return pos;
    }

    [Fact]
    public void CamerasConfigs_HandTheMainCameraToTheVehicleWhoseControlTypeChanges()
    {
        // No frame runs in this test, so each position asserted here is set while the event is
        // being raised.
        var camera = MainCamera(new Vector3(0, 50, 0));
        var carCameras = camera.gameObject.AddComponent<CarCameras>();
        carCameras.enabled = false;
        var orbit = camera.gameObject.AddComponent<MouseOrbitImproved>();
        orbit.enabled = false;

        var truck = Vehicle(VehicleType.DumpTruck, new Vector3(10, 0, 0));
        var truckConfig = Config<CarCamerasConfig>(truck);
        truckConfig.CameraPos = CameraPos(truck);
        truckConfig.MovingSettings = new CameraSettings { distance = 20 };
        truckConfig.SwitchCameraPosVelocity = 4;
        truck.SetActive(true);
        var crane = Vehicle(VehicleType.Crane, new Vector3(-10, 0, 0));
        var craneConfig = Config<CraneCamerasConfig>(crane);
        craneConfig.CameraPos = CameraPos(crane);
        crane.SetActive(true);
        var excavator = Vehicle(VehicleType.Excavator, new Vector3(0, 0, 30));
        var orbitConfig = Config<OrbitCamConfig>(excavator);
        orbitConfig.cameraPos = CameraPos(excavator);
        orbitConfig.offset = new Vector3(0, 2, 0);
        orbitConfig.distanceMin = 5;
        orbitConfig.distanceMax = 25;
        orbitConfig.distance = 12;
        excavator.SetActive(true);

        // A None control type leaves CarCameras without a target. Drivable hands over the truck's
        // camera point, rigidbody, moving settings and switch velocity, and places the camera on
        // that point at once.
        EventSystem.Instance.Raise(new ChangeControlTypeEvent(VehicleControlType.None, "DumpTruck"));
        Assert.Null(carCameras.Target);
        EventSystem.Instance.Raise(new ChangeControlTypeEvent(VehicleControlType.Drivable, "DumpTruck"));
        Assert.Same(truckConfig.CameraPos, carCameras.Target);
        Assert.Same(truck.GetComponent<Rigidbody>(), carCameras.VehicleRigidBody);
        Assert.Same(truckConfig.MovingSettings, carCameras.MovingSettings);
        Assert.Equal(4f, carCameras.SwitchCameraAtVelocity);
        Assert.Equal(new Vector3(10, 3, -8), camera.transform.position);

        // The crane takes over the target, but the camera is not moved, so it stays at the truck's
        // point.
        EventSystem.Instance.Raise(new ChangeControlTypeEvent(VehicleControlType.Opperatable, "Crane"));
        Assert.Same(craneConfig.CameraPos, carCameras.Target);
        Assert.Equal(new Vector3(10, 3, -8), camera.transform.position);

        // The excavator is handed to MouseOrbitImproved instead, with the orbit settings copied.
        // The camera is moved to its camera point, (0,0,30)+(0,3,-8).
        EventSystem.Instance.Raise(new ChangeControlTypeEvent(VehicleControlType.Opperatable, "Excavator"));
        Assert.Same(excavator.transform, orbit.target);
        Assert.Equal(new Vector3(0, 2, 0), orbit.offset);
        Assert.Equal(12f, orbit.distance);
        Assert.Equal(new Vector3(0, 3, 22), camera.transform.position);
    }

    [Fact]
    public void TouchOrbit_TurnsTheCameraRoundItsTargetAsTheTouchDragsAcrossTheScreen()
    {
        // The camera starts 10 away from the target at the origin.
        var camera = MainCamera(new Vector3(0, 0, -10));
        var touchOrbit = camera.gameObject.AddComponent<TouchOrbit>();
        touchOrbit.target = new GameObject("Loader").transform;
        touchOrbit.rotationSpeedY = 200;
        touchOrbit.rotationDecayY = 5;
        var panel = new GameObject("OrbitPanel").AddComponent<UITouchCameraOrbit>();

        // The pointer drags rightward from (960,540) to (1920,540); TouchDown and TouchUp bracket
        // the ten frames of the drag.
        panel.OnBeginDrag(new PointerEventData { position = new Vector2(960, 540) });
        Host.Frame();
        touchOrbit.TouchDown();
        panel.OnDrag(new PointerEventData { position = new Vector2(1920, 540) });
        Host.Frames(10);
        touchOrbit.TouchUp();
        panel.OnEndDrag(new PointerEventData());

        // After the drag the camera has swung to the left of the target and kept its radius of 10.
        Assert.Equal(10f, camera.transform.position.magnitude, 3);
        Assert.True(camera.transform.position.x < -1f);
        // With rotationDecayY at 5 the swing dies out, so after 300 frames a further ten move the
        // camera less than 0.01.
        Host.Frames(300);
        var settled = camera.transform.position;
        Host.Frames(10);
        Assert.True((camera.transform.position - settled).magnitude < 0.01f);
    }
}
