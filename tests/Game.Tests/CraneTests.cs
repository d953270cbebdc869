using System.Collections.Generic;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// The crane: the hook finds a load below it, hooks and unhooks it, and the drop-off point counts
/// the loads set down in it.
/// </summary>
public class CraneTests : WorldTest
{
    private static CranePickupObject Load(Vector3 position)
    {
        var go = new GameObject("Load");
        go.tag = "Load";
        go.transform.position = position;
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<StarRewardBinder>();
        var load = go.AddComponent<CranePickupObject>();
        load.HookLocation = new GameObject("HookPoint").transform;
        load.HookLocation.SetParent(go.transform, false);
        load.markerMesh = new GameObject("Marker").AddComponent<MeshRenderer>();
        load.LayerMask = 1 << 0;
        return load;
    }

    private static CraneHook Hook(Vector3 position)
    {
        var go = new GameObject("Hook");
        go.transform.position = position;
        var hook = go.AddComponent<CraneHook>();
        hook.Rigidbody = go.AddComponent<Rigidbody>();
        hook.SphereCollider = go.AddComponent<SphereCollider>();
        hook.HookLocation = go.transform;
        hook.HookedMask.LayerIndex = 9;
        return hook;
    }

    [Fact]
    public void CraneObjective_CompletesWhenTheHookedLoadIsSetDownInTheDropOff()
    {
        var load = Load(new Vector3(0, 3.4f, 0));
        var dropOff = new GameObject("DropOff").AddComponent<CraneDropOffPoint>();
        dropOff.Tags.Add("Load");
        dropOff.gameObject.SetActive(false);
        var objective = new GameObject("CraneObjective").AddComponent<CraneObjective>();
        objective.DropOffPoint = dropOff;
        objective.PickupObjects = new PickupObject[] { load };
        var hook = Hook(new Vector3(0.3f, 5f, 0));
        var found = new List<CranePickupObject>();
        hook.OnCraneObjectiveHit += found.Add;
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);
        Assert.True(dropOff.gameObject.activeSelf);
        Assert.Equal(new[] { load }, found);

        hook.Hook();
        var joint = hook.GetComponent<ConfigurableJoint>();
        Assert.Equal(load.Rigidbody, joint.connectedBody);
        Assert.Equal(9, load.gameObject.layer);
        Assert.Equal(PickupObject.StatePickup.Active, load.PickupState);

        var loadCollider = load.GetComponent<Collider>();
        dropOff.gameObject.SendMessage("OnTriggerEnter", loadCollider);
        dropOff.gameObject.SendMessage("OnTriggerStay", loadCollider);
        Assert.Equal(Color.green, load.markerMesh.material.GetColor("_Color"));
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

        hook.UnHook();
        Host.Frame();
        Assert.True(hook.GetComponent<ConfigurableJoint>() == null);
        Assert.Equal(0, load.gameObject.layer);
        dropOff.gameObject.SendMessage("OnTriggerStay", loadCollider);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        Assert.Equal(PickupObject.StatePickup.Complete, load.PickupState);
        Assert.False(dropOff.gameObject.activeSelf);
    }

    [Fact]
    public void CraneHook_ReportsTheLoadBelowOnlyWhileItIsInReachAndNotComplete()
    {
        var load = Load(new Vector3(0, 3.4f, 0));
        var hook = Hook(new Vector3(0, 5f, 0));
        var found = new List<CranePickupObject>();
        hook.OnCraneObjectiveHit += found.Add;
        Host.Frames(3);

        hook.transform.position = new Vector3(0, 7f, 0);
        Host.Frame();
        hook.transform.position = new Vector3(0.9f, 5f, 0);
        Host.Frame();
        load.PickupState = PickupObject.StatePickup.Complete;
        Host.Frame();
        Assert.Equal(new[] { load, null, load, null }, found);
        hook.Hook();
        Assert.False(hook.Hooked);
    }

    [Fact]
    public void CraneDropOffPoint_NeedsEveryLoadInsideAtOnce()
    {
        var loads = new[] { Load(Vector3.zero), Load(Vector3.one) };
        var dropOff = new GameObject("DropOff").AddComponent<CraneDropOffPoint>();
        dropOff.Tags.Add("Load");
        dropOff.totalObjects = 2;
        dropOff.AttachTransform = new GameObject("Platform").transform;
        int completed = 0;
        dropOff.OnObjectiveCompleted.AddListener(() => completed++);

        dropOff.gameObject.SendMessage("OnTriggerStay", loads[0].GetComponent<Collider>());
        dropOff.gameObject.SendMessage("OnTriggerExit", loads[0].GetComponent<Collider>());
        dropOff.gameObject.SendMessage("OnTriggerStay", loads[1].GetComponent<Collider>());
        Assert.Equal(0, completed);
        Assert.Equal(Color.red, loads[0].markerMesh.material.GetColor("_Color"));

        dropOff.gameObject.SendMessage("OnTriggerStay", loads[0].GetComponent<Collider>());
        Assert.Equal(1, completed);
        Assert.Equal(dropOff.AttachTransform, loads[0].transform.parent);
        Assert.True(loads[1].Rigidbody.isKinematic);
    }

    [Fact]
    public void CranePickupObject_LosesTheStarOnHardKnocksWhileHooked()
    {
        var load = Load(Vector3.zero);
        var failed = new List<int>();
        load.GetComponent<StarRewardBinder>().StarFailed.AddListener(failed.Add);
        var wall = Body("Wall", Vector3.one, 0);
        var other = Body("Other", Vector3.one, 4);

        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(0, 0, 20)));
        load.Hooked();
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(0, 10, 10)));
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(other, new Vector3(0, 0, 20)));
        Assert.Empty(failed);
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(12, 0, 12)));
        Assert.Equal(new[] { 2 }, failed);
    }
}
