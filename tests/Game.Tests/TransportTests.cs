/*
 * Activating TransportTruckLoadedObjective raises one ChangeControlTypeEvent with NotControllable.
 * The objective completes only after the animation's normalized time passes animEnd.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using WelbeVel.Events.Impl;
using Xunit;

/// <summary>
/// The transport truck: once active, the vehicles stop taking control and the loading animation
/// plays to its end.
/// </summary>
public class TransportTests : WorldTest
{
    [Fact]
    public void TransportTruckLoadedObjective_CompletesWhenTheLoadingAnimationEnds()
    {
        var controlTypes = new List<VehicleControlType>();
        EventSystem.Instance.AddListener<ChangeControlTypeEvent>(e => controlTypes.Add(e.ControlType));
        var go = new GameObject("TransportObjective");
        var objective = go.AddComponent<TransportTruckLoadedObjective>();
        objective.animEnd = 1f;
        objective.animSpeed = 0.5f;
        Build<SetVehiclesUncontrollable>(go, ("_isRaising", true));
        var animations = go.AddComponent<VehicleAnimations>();
        animations.SetPlayDatas(new[] { new AnimatorPlayData() });
        Host.Frame();
        // 30 frames before activation leave the animation at 0, so it plays only while the
        // objective is active.
        Host.Frames(30, 0.1f);
        Assert.Equal(0f, animations.GetNormalizedTime(0));

        objective.SetObjectiveState(MissionObjectiveState.Active);
        Assert.Equal(new[] { VehicleControlType.NotControllable }, controlTypes);
        // 15 frames x 0.1 s x animSpeed 0.5 = 0.75, short of animEnd 1, so the objective is still
        // Active.
        Host.Frames(15, 0.1f);
        Assert.Equal(0.75f, animations.GetNormalizedTime(0), 3);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
        // Six more frames bring the time to 1.05, past animEnd, and the objective completes.
        Host.Frames(6, 0.1f);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
    }
}
