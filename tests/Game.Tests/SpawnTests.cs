/*
 * Checks components that put vehicles into the scene and set how they can be controlled through
 * the shared EventSystem. Each ChangeControlTypeEvent is recorded in _changes as "ID ControlType",
 * so the tests compare the sequence of control changes. VehicleSpawn and VehicleChange are given
 * two vehicles and a vehicleType, and the "CementTruck" entry is the one cloned.
 * UIVehicleSpawnTester swaps its clone when a vehicle button is pressed.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Events.Impl;
using Xunit;

public class SpawnTests : GameTest
{
    private readonly List<string> _changes = new List<string>();

    public SpawnTests()
    {
        // The listener is registered in the constructor, so it records events from the first frame
        // of each test.
        EventSystem.Instance.AddListener<ChangeControlTypeEvent>(e => _changes.Add(e.ID + " " + e.ControlType));
    }

    private static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<AxisCarController>();
        return prefab;
    }

    [Fact]
    public void VehicleSpawn_CreatesTheMissionVehicleLockedUntilTheMissionStarts()
    {
        var spawn = new GameObject("Spawn");
        // The object stays inactive while its fields are set, so the component sees them once it
        // is enabled.
        spawn.SetActive(false);
        spawn.transform.position = new Vector3(3, 0, 4);
        var vehicleSpawn = spawn.AddComponent<VehicleSpawn>();
        // Host.Set sets the private flags that let the component listen and raise events.
        Host.Set(vehicleSpawn, "_isListen", true);
        Host.Set(vehicleSpawn, "_isRaising", true);
        vehicleSpawn.vehicleType = VehicleType.CementTruck;
        vehicleSpawn.activeControlType = VehicleControlType.Drivable;
        vehicleSpawn.vehiclePrefabs = new[] { Prefab("Bulldozer"), Prefab("CementTruck") };
        spawn.SetActive(true);
        Host.Frame();

        // The spawned truck is found by the spawn position it was placed at.
        var truck = System.Array.Find(Object.FindObjectsOfType<AxisCarController>(), c => c.transform.position == new Vector3(3, 0, 4));
        Assert.Equal("CementTruck(Clone)", truck.name);
        Assert.False(truck.inputEnabled);
        // The vehicle arrives with input off, and a NotControllable event is raised for it.
        Assert.Equal(new[] { "CementTruck NotControllable" }, _changes);

        // MissionStartEvent turns input on and raises the configured control type.
        EventSystem.Instance.Raise(new MissionStartEvent());
        Assert.True(truck.inputEnabled);
        Assert.Equal("CementTruck Drivable", _changes[1]);
    }

    [Fact]
    public void UIVehicleSpawnTester_SwapsTheVehicleForTheOnePressed()
    {
        var tester = new GameObject("Tester").AddComponent<UIVehicleSpawnTester>();
        var first = new GameObject("Loader");
        var second = new GameObject("Forklift");
        tester.vehiclePrefabs = new[] { first, second };
        // The button entries pair with the prefabs by index, so Right selects the second prefab.
        // The first frame spawns the first prefab.
        tester.vehicleNames = new[] { VehicleInputs.Left, VehicleInputs.Right };
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Loader(Clone)");

        // The button is held for two frames, then released for two more.
        CrossPlatformInputManager.SetButtonDown("Right");
        Host.Frames(2);
        CrossPlatformInputManager.SetButtonUp("Right");
        Host.Frames(2);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Loader(Clone)");
        // The Loader clone is gone and exactly one Forklift clone exists.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Forklift(Clone)");
    }

    /// <summary>
    /// Gives VehicleChange an objective on the same object. Its description hook does nothing.
    /// </summary>
    private class DriveObjective : MissionObjective
    {
        protected override void SetDescription()
        {
        }
    }

    [Fact]
    public void VehicleChange_GivesTheVehicleItsControlTypeWhileItsObjectiveRuns()
    {
        var spawnPos = new GameObject("SpawnPos").transform;
        spawnPos.position = new Vector3(0, 0, 7);
        var go = new GameObject("VehicleChange");
        go.SetActive(false);
        var objective = go.AddComponent<DriveObjective>();
        var change = go.AddComponent<VehicleChange>();
        Host.Set(change, "_isRaising", true);
        change.vehicleType = VehicleType.CementTruck;
        change.activeControlType = VehicleControlType.DrivableAndOpperatable;
        change.disableOnComplete = true;
        change.vehicles = new[] { new GameObject("Bulldozer"), new GameObject("CementTruck") };
        change.spawnPos = spawnPos;
        go.SetActive(true);
        Host.Frame();

        // The chosen vehicle is cloned at spawnPos and starts as NotControllable.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "CementTruck(Clone)" && t.position == new Vector3(0, 0, 7));
        Assert.Equal(new[] { "CementTruck NotControllable" }, _changes);
        objective.SetObjectiveState(MissionObjectiveState.Active);
        // Activating the objective gives the vehicle its configured control type.
        Assert.Equal("CementTruck DrivableAndOpperatable", _changes[1]);
        objective.SetObjectiveState(MissionObjectiveState.Complete);
        // Completing the objective, with disableOnComplete set, raises NotControllable again.
        Assert.Equal("CementTruck NotControllable", _changes[2]);
    }
}
