using Stubs;
using UnityEngine;
using Xunit;

public class VehicleVisualsTests : GameTest
{
    [Fact]
    public void FollowWheelRotation_TurnsWithTheWheelAndDropsBySuspensionTravel()
    {
        var vehicle = new GameObject("Truck");
        var wheel = new GameObject("WheelCollider");
        wheel.transform.SetParent(vehicle.transform);
        var reference = new GameObject("SuspensionTop");
        reference.transform.SetParent(vehicle.transform);
        reference.transform.localPosition = new Vector3(0, 1.2f, 0);
        var mesh = new GameObject("WheelMesh");
        mesh.transform.SetParent(vehicle.transform);
        mesh.transform.localPosition = new Vector3(1, 0.5f, 0);
        var follow = mesh.AddComponent<FollowWheelRotation>();
        follow.target = wheel.transform;
        follow.suspensionReference = reference.transform;

        wheel.transform.position = new Vector3(0, 0.9f, 0);
        wheel.transform.rotation = Quaternion.Euler(30, 0, 0);
        Host.Frame();

        Assert.Equal(0.5f - 0.3f, mesh.transform.localPosition.y, 3);
        Assert.Equal(1f, mesh.transform.localPosition.x, 3);
        Assert.True((wheel.transform.forward - mesh.transform.forward).magnitude < 0.001f);
        Assert.True((wheel.transform.up - mesh.transform.up).magnitude < 0.001f);
    }
}
