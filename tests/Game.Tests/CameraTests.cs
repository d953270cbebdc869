using Stubs;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    private static Camera MainCamera(Vector3 position)
    {
        var go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = position;
        return go.AddComponent<Camera>();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void FaceCameras_TurnBillboardsTowardTheMainCamera()
    {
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
        Host.Touches.Add(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-10, 0) });
        Host.Touches.Add(new Touch { position = new Vector2(300, 0), deltaPosition = new Vector2(10, 0) });

        Host.Frame();
        Assert.Equal(50f, camera.fieldOfView, 3);
        Host.Frames(3);
        Assert.Equal(30f, camera.fieldOfView, 3);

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
        cameras.StationarySettings = new CameraSettings { distance = 10, height = 2, pitchAngle = 0 };
        cameras.MovingSettings = new CameraSettings { distance = 20, height = 4, pitchAngle = 0 };
        cameras.SwitchCameraAtVelocity = 2;
        cameras.SwitchSpeed = 2;

        Host.Frames(300, 0.05f);
        Near(new Vector3(5, 2, -5), cameras.transform.position);
        Near(Vector3.forward, new Vector3(cameras.transform.forward.x, 0, cameras.transform.forward.z).normalized);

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
        orbit.distance = 30;

        Host.Frame();
        Near(new Vector3(5, 1, -15), orbit.transform.position);

        orbit.transform.rotation = Quaternion.Euler(0, 90, 0);
        orbit.distance = 1;
        Host.Frame();
        Near(new Vector3(3, 1, 0), orbit.transform.position);
    }
}
