/*
 * Runs the dump and cement objectives over the event bus. Truck components raise start and end
 * events, and each objective's relay passes them to the objective. The objective's progress goes
 * back through the relay to the progress bar built in the constructor. Every test also records the
 * control types announced on ChangeControlTypeEvent. Time comes from Host.Frames in 0.1 s steps,
 * so the expected heights and bar values follow from frame counts.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Events.Impl;
using Xunit;

/// <summary>
/// Dumping and pouring cement: the truck's start and end events reach the objective over the bus,
/// and the progress bar follows.
/// </summary>
public class DumpCementTests : WorldTest
{
    private readonly List<VehicleControlType> controlTypes = new List<VehicleControlType>();
    private readonly Slider bar;

    public DumpCementTests()
    {
        // Every ChangeControlTypeEvent on the bus is recorded, so a test can check that activating
        // an objective announces Opperatable exactly once.
        EventSystem.Instance.AddListener<ChangeControlTypeEvent>(e => controlTypes.Add(e.ControlType));
        var ui = new GameObject("ProgressBar");
        bar = ui.AddComponent<Slider>();
        Build<DumpCementUIEvents>(ui, ("_isListen", true));
    }

    [Fact]
    public void DumpObjective_AddsUpTheDumpingTimeAndCompletesWhenDumpingEnds()
    {
        var truck = Build<DumpTruckEvents>(new GameObject("DumpTruck"), ("_isRaising", true));
        var go = new GameObject("DumpObjective");
        var objective = go.AddComponent<DumpObjective>();
        // The relay both listens and raises: truck events come in as DumpingStart and DumpingEnd,
        // and objective progress goes out to the bar.
        var relay = Build<DumpObjectiveEvents>(go, ("_isListen", true), ("_isRaising", true));
        relay.DumpingStart.AddListener(objective.DumpingStart);
        relay.DumpingEnd.AddListener(objective.DumpingEnd);
        objective.DumpProgress.AddListener(relay.OnDumpingProgressEvent);
        objective.SetControlTypeEvent.AddListener(relay.ChangeControlType);
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);
        Assert.Equal(new[] { VehicleControlType.Opperatable }, controlTypes);

        truck.DumpingStart();
        Host.Frames(25, 0.1f);
        truck.DumpingEnd();
        // 25 frames of 0.1 s dump for 2.5 s and the bar reads 0.625, so a full dump takes 2.5 /
        // 0.625 = 4 s; the objective stays active.
        Assert.Equal(0.625f, bar.value, 3);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

        Host.Frames(10, 0.1f);
        truck.DumpingStart();
        // The second pour adds 2 s, which passes the 4 s total, yet completion waits for
        // DumpingEnd; ending the pour also fills the bar to 1.
        Host.Frames(20, 0.1f);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
        truck.DumpingEnd();
        Assert.Equal(1f, bar.value);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
    }

    private CementTruckEvents truck;
    private CementObjective cement;
    private MeshRenderer marker;
    private int starsLost;

    /// <summary>The cement rises 0.5 a second to 2; the good band is 1.5 +- 0.2.</summary>
    private void BuildCement()
    {
        truck = Build<CementTruckEvents>(new GameObject("CementTruck"), ("_isRaising", true));
        var go = new GameObject("CementObjective");
        cement = go.AddComponent<CementObjective>();
        cement.cementObject = new GameObject("Cement").transform;
        cement.cementGoodMarker = new GameObject("GoodMarker").transform;
        cement.cementMaxHeight = 2f;
        cement.cementGoodHeight = 1.5f;
        cement.cementGoodRange = 0.2f;
        marker = new GameObject("Marker").AddComponent<MeshRenderer>();
        cement.goodMarkers = new[] { marker };
        cement.cameraTarget = new GameObject("Chute").transform;
        // Counts each star lost for going past the good band, whatever gate value is passed.
        cement.BonusFailed.AddListener(gate => starsLost++);
        var relay = Build<CementObjectiveEvents>(go, ("_isListen", true), ("_isRaising", true));
        relay.CementStart.AddListener(cement.CementStart);
        relay.CementEnd.AddListener(cement.CementEnd);
        cement.CementProgress.AddListener(relay.OnCementProgressEvent);
        cement.SetControlTypeEvent.AddListener(relay.ChangeControlType);
        Host.Frame();
    }

    [Fact]
    public void CementObjective_RaisesTheCementWhilePouringAndCompletesInTheGoodRange()
    {
        // A camera made before activation is expected to be retargeted to the chute when the
        // objective starts.
        var camera = new GameObject("Camera").AddComponent<CarCameras>();
        BuildCement();
        cement.SetObjectiveState(MissionObjectiveState.Active);
        Assert.Equal(cement.cameraTarget, camera.Target);
        Assert.Equal(new[] { VehicleControlType.Opperatable }, controlTypes);
        // The good marker is placed at the good height of 1.5.
        Assert.Equal(1.5f, cement.cementGoodMarker.localPosition.y);

        truck.CementStart();
        Host.Frames(20, 0.1f);
        truck.CementEnd();
        // Two seconds at 0.5 a second give a height of 1, below the band's floor of 1.3, so the
        // marker is yellow and the objective stays active.
        Assert.Equal(1f, cement.cementObject.localPosition.y, 3);
        Assert.Equal(Color.yellow, marker.material.color);
        Assert.Equal(MissionObjectiveState.Active, cement.ObjectiveState);

        truck.CementStart();
        Host.Frames(8, 0.1f);
        // Eight more frames add 0.4 to reach 1.4, inside 1.3 to 1.7, so the marker turns green;
        // ending the pour there completes the objective with the bar at 1.4 / 2 = 0.7.
        Assert.Equal(Color.green, marker.material.color);
        truck.CementEnd();
        Assert.Equal(0.7f, bar.value, 3);
        Assert.Equal(MissionObjectiveState.Complete, cement.ObjectiveState);
        Assert.Equal(0, starsLost);
    }

    [Theory]
    [InlineData(20, false, 0)]
    [InlineData(28, true, 0)]
    [InlineData(36, true, 1)]
    public void CementObjective_CompletesAboveTheBandsFloorAndLosesTheStarPastItsTop(int frames, bool complete, int lost)
    {
        BuildCement();
        cement.SetObjectiveState(MissionObjectiveState.Active);

        truck.CementStart();
        Host.Frames(frames, 0.1f);
        truck.CementEnd();
        Assert.Equal(complete, cement.ObjectiveState == MissionObjectiveState.Complete);
        Assert.Equal(lost, starsLost);
        // In every case the cement stays below 2.06, just over cementMaxHeight.
        Assert.True(cement.cementObject.localPosition.y < 2.06f);
    }
}
