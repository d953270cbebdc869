/*
 * Checks three navigation pieces, driven through the test host's frames. LineNav draws a line from
 * a From transform to a TargetPoint and puts a pointer at the target. ObjectiveNavHandler points
 * that line at an in-between point and then at its objective while the objective is active.
 * CurvyLineFollow moves a rigidbody along a two-point spline. Each test builds its objects in code
 * and advances time with Host.Frame or Host.Frames before asserting.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using Pathfinding;
using Stubs;
using TheKnightsOfUnity.LineRendererPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The navigation line from the player to the active objective, and the spline follower.
/// </summary>
public class NavigationTests : WorldTest
{
    /// <summary>
    /// The Seeker sits on the same object as the LineNav, and the 0.5 upward Offset is why each
    /// expected line point has y 0.5 where the transforms have y 0.
    /// </summary>
    private static LineNav Nav()
    {
        var go = new GameObject("LineNav");
        go.AddComponent<Seeker>();
        var nav = go.AddComponent<LineNav>();
        nav.AutoBetweenGO = true;
        nav.LineColor = Color.white;
        nav.Offset = new Vector3(0, 0.5f, 0);
        return nav;
    }

    [Fact]
    public void LineNav_DrawsTheStraightPathFromThePlayerToTheTargetAndMovesThePointer()
    {
        var player = new GameObject("Player").transform;
        player.position = new Vector3(1, 0, 2);
        var target = new GameObject("Target").transform;
        target.position = new Vector3(40, 0, 50);
        var pointer = new GameObject("Pointer");
        pointer.SetActive(false);
        var nav = Nav();
        nav.From = player;
        nav.TargetPoint = target;
        nav.Pointer = pointer;
        Host.Frame();

        var line = nav.GetComponent<LineRendererPro>();
        // Both ends are the transforms' positions lifted by the Offset: (1,0,2) becomes (1,0.5,2)
        // and (40,0,50) becomes (40,0.5,50).
        Assert.Equal(new[] { new Vector3(1, 0.5f, 2), new Vector3(40, 0.5f, 50) }, line.linePoints.Select(p => p.position));
        // With a white line colour, whose red is 1, the start point carries red 0.5 and the end
        // point the full 1.
        Assert.Equal(new[] { 0.5f, 1f }, line.linePoints.Select(p => p.color.r));
        // The pointer was created inactive, so finding it active and at the target shows LineNav
        // turned it on and moved it there.
        Assert.True(pointer.activeSelf);
        Assert.Equal(target.position, pointer.transform.position);

        player.position = new Vector3(30, 0, 50);
        // Twenty frames are run before checking that the line start has followed the player to its
        // new spot.
        Host.Frames(20);
        Assert.Equal(new Vector3(30, 0.5f, 50), line.linePoints[0].position);
    }

    [Fact]
    public void ObjectiveNavHandler_ShowsTheLineWhileItsObjectiveIsActive()
    {
        var player = new GameObject("Player");
        // The player is only tagged, never handed to the handler or the LineNav.
        player.tag = "Player";
        var nav = Nav();
        var objective = new GameObject("Objective").AddComponent<BulldozerObjective>();
        objective.transform.position = new Vector3(100, 0, 0);
        var via = new GameObject("Via").transform;
        via.position = new Vector3(50, 0, 0);
        var handler = Build<ObjectiveNavHandler>(objective.gameObject, ("_inBetweenTarget", via));
        objective.OnObjectiveStateChanged.AddListener(handler.ObjectiveStateChanged);
        Host.Frame();
        var line = nav.GetComponent<LineRendererPro>();
        // While the objective is not yet active, the line has no points.
        Assert.Empty(line.linePoints);

        objective.SetObjectiveState(MissionObjectiveState.Active);
        Host.Frames(20);
        // Once the objective is active, the line first ends at the in-between point (50,0,0)
        // rather than at the objective (100,0,0).
        Assert.Equal(new Vector3(50, 0.5f, 0), line.linePoints.Last().position);
        player.transform.position = new Vector3(40, 0, 0);
        Host.Frames(20);
        // With the player moved to x 40, ten units short of the in-between point, the line's end
        // switches to the objective.
        Assert.Equal(new Vector3(100, 0.5f, 0), line.linePoints.Last().position);

        // Going inactive clears both ends of the LineNav with no frame run. Reactivating sets the
        // target straight back to the objective, not the in-between point, and completing clears
        // both ends again.
        objective.SetObjectiveState(MissionObjectiveState.Inactive);
        Assert.Null(nav.From);
        Assert.Null(nav.TargetPoint);
        objective.SetObjectiveState(MissionObjectiveState.Active);
        Assert.Equal(objective.transform, nav.TargetPoint);
        objective.Complete();
        Assert.Null(nav.From);
        Assert.Null(nav.TargetPoint);
    }

    [Fact]
    public void CurvyLineFollow_MovesAlongTheSplineAtTheSpeedItIsGiven()
    {
        // Two child points on the x axis, at 0 and 100, make a straight spline, so the car's x is
        // the distance travelled.
        var spline = new GameObject("Spline").AddComponent<CurvySpline>();
        foreach (var x in new[] { 0f, 100f })
        {
            var point = new GameObject("Point").transform;
            point.position = new Vector3(x, 0, 0);
            point.SetParent(spline.transform);
        }
        var car = new GameObject("Car");
        var body = car.AddComponent<Rigidbody>();
        var follow = car.AddComponent<CurvyLineFollow>();
        // Adding CurvyLineFollow leaves a SplineController on the car, which is given the spline
        // here.
        car.GetComponent<SplineController>().Spline = spline;
        follow.TopSpeed = 10;
        follow.Acceleration = 4;
        follow.BrakeAcceleration = 3;
        Host.Frame();
        Assert.Equal(LineMovementState.Moving, follow.State);
        // After the first frame the follower is already Moving and has turned gravity off on the
        // rigidbody.
        Assert.False(body.useGravity);

        follow.Accelerate();
        follow.Accelerate(2);
        // The two accelerations would take the speed past TopSpeed, so it stops at 10; one Brake
        // then takes off BrakeAcceleration 3, giving 7.
        Assert.Equal(10f, follow.Speed);
        follow.Brake();
        Assert.Equal(7f, follow.Speed);
        Host.Frames(10, 0.1f);
        // Ten frames of 0.1 s at speed 7 cover 7 units, so the car reaches x 7, checked to 3
        // decimal places.
        Assert.Equal(7f, car.transform.position.x, 3);
        // After Stop, a Brake and another simulated second leave the car at x 7.
        follow.Stop();
        follow.Brake();
        Host.Frames(10, 0.1f);
        Assert.Equal(7f, car.transform.position.x, 3);

        // Release hands the car back to physics: gravity returns and the SplineController is
        // switched off.
        follow.Release();
        Assert.True(body.useGravity);
        Assert.False(car.GetComponent<SplineController>().enabled);
    }
}
