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
    public void UIVehicleSpawnTester_SwapsTheVehicleForTheOnePressed()
    {
        var tester = new GameObject("Tester").AddComponent<UIVehicleSpawnTester>();
        var first = new GameObject("Loader");
        var second = new GameObject("Forklift");
        tester.vehiclePrefabs = new[] { first, second };
        tester.vehicleNames = new[] { VehicleInputs.Left, VehicleInputs.Right };
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Loader(Clone)");

        CrossPlatformInputManager.SetButtonDown("Right");
        Host.Frames(2);
        CrossPlatformInputManager.SetButtonUp("Right");
        Host.Frames(2);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Loader(Clone)");
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Forklift(Clone)");
    }
}
