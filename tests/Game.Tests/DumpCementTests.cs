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
        Assert.Equal(0.625f, bar.value, 3);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

        Host.Frames(10, 0.1f);
        truck.DumpingStart();
        Host.Frames(20, 0.1f);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
        truck.DumpingEnd();
        Assert.Equal(1f, bar.value);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
    }
}
