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
}
