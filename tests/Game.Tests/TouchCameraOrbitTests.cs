/*
 * Feeds synthetic touches through Host.Touches and records every value TouchCameraOrbit raises on
 * its horizontal and vertical events, so each frame with an accepted drag adds one value to each
 * list. A drag counts only for a single moving finger outside the bands at the bottom and top of
 * the screen.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using Xunit;

public class TouchCameraOrbitTests : GameTest
{
    private readonly List<float> horizontal = new List<float>();
    private readonly List<float> vertical = new List<float>();

    private TouchCameraOrbit Orbit()
    {
        var orbit = new GameObject("CameraOrbit").AddComponent<TouchCameraOrbit>();
        orbit.OnHorizontalValueChanged.AddListener(horizontal.Add);
        orbit.OnVerticalValueChanged.AddListener(vertical.Add);
        return orbit;
    }

    /// <summary>
    /// Replaces all touches with one finger at screen x 960, so each call sets the whole input for
    /// the next frame.
    /// </summary>
    private static void Drag(float y, Vector2 delta, TouchPhase phase = TouchPhase.Moved)
    {
        Host.Touches.Clear();
        Host.Touches.Add(new Touch { position = new Vector2(960, y), deltaPosition = delta, phase = phase });
    }

    [Fact]
    public void TouchCameraOrbit_TurnsAOneFingerDragIntoHorizontalAndVerticalValues()
    {
        Orbit();

        Drag(540, new Vector2(10, -3));
        Host.Frame(0.01f);
        Drag(540, new Vector2(-20, 9));
        Host.Frame(0.01f);

        // h gains one step of the drag's sign per moved frame and keeps 90% of what it had;
        // v is the drag, clamped to MaxSMoveSpeed.
        Assert.Equal(2, horizontal.Count);
        Assert.Equal(1f, horizontal[0], 4);
        Assert.Equal(0.9f - 1f, horizontal[1], 4);
        // The second vertical value shows the clamp: a drag of 9 comes out as 4.
        Assert.Equal(new[] { -3f, 4f }, vertical.ToArray());
    }

    [Fact]
    public void TouchCameraOrbit_IgnoresTheScreensEdgesStillFingersAndTwoFingers()
    {
        Orbit();

        // Just below Screen.height / 5 and just above Screen.height - Screen.height / 11 lie in
        // the ignored bands, one frame each.
        Drag(Screen.height / 5f - 1, new Vector2(10, 1));
        Host.Frame();
        Drag(Screen.height - Screen.height / 11 + 1, new Vector2(10, 1));
        Host.Frame();
        // A still finger, then a second finger added to a valid drag, also produce no value.
        Drag(540, new Vector2(10, 1), TouchPhase.Stationary);
        Host.Frame();
        Drag(540, new Vector2(10, 1));
        Host.Touches.Add(new Touch { position = new Vector2(100, 540), deltaPosition = new Vector2(3, 3), phase = TouchPhase.Moved });
        Host.Frame();

        Assert.Empty(horizontal);
        Assert.Empty(vertical);
    }
}
