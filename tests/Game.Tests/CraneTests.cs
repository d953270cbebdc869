/*
 * Runs the crane parts through scripted frames and direct physics messages. The parts are a hook
 * that reports and joints a load below it, a controller that turns virtual buttons into arm
 * animation and hook toggles, and a drop-off that completes once its required loads are inside. A
 * load that can lose its star is also checked. The Load and Hook builders give the tests one
 * layout: a load at height 3.4 on layer 0, and a hook whose HookedMask sends hooked loads to layer
 * 9. Trigger and collision callbacks are invoked with SendMessage.
 */
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// The crane: the hook finds a load below it, hooks and unhooks it, and the drop-off point counts
/// the loads set down in it.
/// </summary>
public class CraneTests : WorldTest
{
    /// <summary>
    /// Builds a tagged load with a body, collider, star binder and a HookPoint child. The drop-off
    /// tests read colours from its marker renderer, and LayerMask 1 &lt;&lt; 0 selects layer 0
    /// alone.
    /// </summary>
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

    /// <summary>
    /// Builds a hook with its own rigidbody and sphere, and uses the hook's own transform as
    /// HookLocation. HookedMask layer 9 is the layer a hooked load is expected to move to.
    /// </summary>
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
        // The drop-off starts inactive, and activating the objective is expected to switch it on.
        dropOff.gameObject.SetActive(false);
        var objective = new GameObject("CraneObjective").AddComponent<CraneObjective>();
        objective.DropOffPoint = dropOff;
        objective.PickupObjects = new PickupObject[] { load };
        // The hook sits 1.6 above the load and 0.3 to the side, close enough for the first frame
        // to report the load once through OnCraneObjectiveHit.
        var hook = Hook(new Vector3(0.3f, 5f, 0));
        var found = new List<CranePickupObject>();
        hook.OnCraneObjectiveHit += found.Add;
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);
        Assert.True(dropOff.gameObject.activeSelf);
        Assert.Equal(new[] { load }, found);

        // Hooking adds a ConfigurableJoint to the hook, tied to the load's body, and moves the
        // load to layer 9.
        hook.Hook();
        var joint = hook.GetComponent<ConfigurableJoint>();
        Assert.Equal(load.Rigidbody, joint.connectedBody);
        Assert.Equal(9, load.gameObject.layer);
        Assert.Equal(PickupObject.StatePickup.Active, load.PickupState);

        var loadCollider = load.GetComponent<Collider>();
        // Entering and staying in the drop-off while still hooked turns the marker green but
        // leaves the objective active; only a load that has been set down counts.
        dropOff.gameObject.SendMessage("OnTriggerEnter", loadCollider);
        dropOff.gameObject.SendMessage("OnTriggerStay", loadCollider);
        Assert.Equal(Color.green, load.markerMesh.material.GetColor("_Color"));
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

        hook.UnHook();
        Host.Frame();
        // The check uses == rather than Assert.Null so that a component Unity has destroyed still
        // reads as missing.
        Assert.True(hook.GetComponent<ConfigurableJoint>() == null);
        // One frame after unhooking, the load is back on layer 0. The next stay message then
        // completes both the load and the objective and switches the drop-off off.
        Assert.Equal(0, load.gameObject.layer);
        dropOff.gameObject.SendMessage("OnTriggerStay", loadCollider);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        Assert.Equal(PickupObject.StatePickup.Complete, load.PickupState);
        Assert.False(dropOff.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds the input for one animator layer index with the given up and down buttons; the other
    /// arguments are the same for every arm part.
    /// </summary>
    private static AnimationInputData Input(int index, VehicleInputs up, VehicleInputs down)
    {
        return new AnimationInputData(index, 1f, false, false, up, down, 0f);
    }

    [Fact]
    public void CraneController_MovesItsArmAndHooksAndUnhooksTheLoadBelow()
    {
        var load = Load(new Vector3(0, 3.4f, 0));
        var prefab = Hook(new Vector3(100, 100, 100));
        var crane = new GameObject("Crane");
        // The crane stays inactive until every field is set, so its components see the full setup
        // when SetActive(true) wakes them.
        crane.SetActive(false);
        var animator = crane.AddComponent<Animator>();
        // The animator gets three layers, one for each play data below: Arm, Extent and Turret on
        // indices 0 to 2.
        Host.Set(animator, "m_LayerCount", 3);
        var animations = crane.AddComponent<VehicleAnimations>();
        Host.Set(animations, "_animator", animator);
        Host.Set(animations, "_playDatas", new[] { "Arm", "Extent", "Turret" }.Select((state, i) => new AnimatorPlayData(animator, state, i, 0f, 1f, 1f)).ToArray());
        Host.Set(animations, "_isEnabled", true);
        var controller = crane.AddComponent<CraneController>();
        Host.Set(controller, "_vehicleType", VehicleType.Crane);
        Host.Set(controller, "_controlType", VehicleControlType.Opperatable);
        controller.CraneHookPrefab = prefab.gameObject;
        controller.CablesStartLocation = new GameObject("CableStart").transform;
        controller.CablesStartLocation.position = new Vector3(0, 3f, 0);
        controller.HookBone = new GameObject("HookBone").transform;
        controller.MaxcableLength = 10f;
        controller.ArmAngle = Input(0, VehicleInputs.Throttle, VehicleInputs.Brake);
        controller.ArmExtent = Input(1, VehicleInputs.Left, VehicleInputs.Right);
        // Turret and hook use Loader for both directions, and the test presses only Throttle and
        // VehicleAction.
        controller.TurretRotation = Input(2, VehicleInputs.Loader, VehicleInputs.Loader);
        controller.HookExtent = Input(0, VehicleInputs.Loader, VehicleInputs.Loader);
        var names = new List<string>();
        var active = new List<bool>();
        // Records each label and active flag the controller gives the VehicleAction button, so the
        // hook toggle can be checked later.
        CrossPlatformInputManager.GetNameCallBack("VehicleAction", names.Add);
        CrossPlatformInputManager.GetActiveCallBack("VehicleAction", active.Add);
        controller.AudioSourceRope.clip = new AudioClip();
        crane.transform.position = new Vector3(0, 0, 8);
        crane.SetActive(true);
        // On activation, the rope sound's source is expected to sit at the crane's position.
        Assert.Equal(crane.transform.position, controller.AudioSourceRope.AudioSource.transform.position);

        CrossPlatformInputManager.SetButtonDown("Throttle");
        // Throttle is held for ten 0.1 s frames and then released for one more frame; the test
        // expects layer 0's normalized time at 0.1 and the action button's last active flag to be
        // true.
        Host.Frames(10, 0.1f);
        CrossPlatformInputManager.SetButtonUp("Throttle");
        Host.Frame(0.1f);
        Assert.Equal(0.1f, animations.GetNormalizedTime(0), 3);
        Assert.True(active.Last());

        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        // The first press of the action button hooks the load below. The spawned hook is found by
        // excluding the prefab, which also stays in the scene.
        Host.Frames(2);
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frame();
        var hook = Object.FindObjectsOfType<CraneHook>().Single(h => h != prefab);
        Assert.True(hook.Hooked);
        Assert.Equal(PickupObject.StatePickup.Active, load.PickupState);

        CrossPlatformInputManager.SetButtonDown("VehicleAction");
        Host.Frames(2);
        CrossPlatformInputManager.SetButtonUp("VehicleAction");
        Host.Frame();
        Assert.False(hook.Hooked);
        // A second press unhooks the load; the button label was set to DETATCH after hooking and
        // to ATTATCH after unhooking.
        Assert.Equal(new[] { "DETATCH", "ATTATCH" }, names);
    }

    [Fact]
    public void CraneHook_ReportsTheLoadBelowOnlyWhileItIsInReachAndNotComplete()
    {
        var load = Load(new Vector3(0, 3.4f, 0));
        var hook = Hook(new Vector3(0, 5f, 0));
        // The sphere set in the inspector is on a child, none on the hook itself.
        Object.Destroy(hook.SphereCollider);
        hook.SphereCollider = new GameObject("Ball").AddComponent<SphereCollider>();
        hook.SphereCollider.transform.SetParent(hook.transform, false);
        var found = new List<CranePickupObject>();
        hook.OnCraneObjectiveHit += found.Add;
        // Three frames with the hook 1.6 above the load report it just once: the list gets one
        // entry per change, not per frame, as four entries after six frames show.
        Host.Frames(3);

        // Raising the hook to 7 puts the load out of reach and reports null, while moving 0.9
        // aside at height 5 still reaches it.
        hook.transform.position = new Vector3(0, 7f, 0);
        Host.Frame();
        hook.transform.position = new Vector3(0.9f, 5f, 0);
        Host.Frame();
        // A completed load is no longer reported, and Hook then attaches nothing.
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
        // Two loads are required, and they must be inside at the same time.
        dropOff.totalObjects = 2;
        dropOff.AttachTransform = new GameObject("Platform").transform;
        int completed = 0;
        dropOff.OnObjectiveCompleted.AddListener(() => completed++);

        dropOff.gameObject.SendMessage("OnTriggerStay", loads[0].GetComponent<Collider>());
        // Load 0 leaves before load 1 arrives, so nothing completes and load 0's marker turns red.
        dropOff.gameObject.SendMessage("OnTriggerExit", loads[0].GetComponent<Collider>());
        dropOff.gameObject.SendMessage("OnTriggerStay", loads[1].GetComponent<Collider>());
        Assert.Equal(0, completed);
        Assert.Equal(Color.red, loads[0].markerMesh.material.GetColor("_Color"));

        // With load 1 still inside, load 0's return completes the drop-off once; load 0 is
        // parented to the platform and load 1 is made kinematic.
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
        // Wall and Other differ only in Body's last argument, and knocks from Other are expected
        // not to cost the star.
        var wall = Body("Wall", Vector3.one, 0);
        var other = Body("Other", Vector3.one, 4);

        // A knock before Hooked is ignored. After Hooked, the (0,10,10) knock and the Other knock
        // leave the star, while the (12,0,12) knock fails it with the value 2.
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(0, 0, 20)));
        load.Hooked();
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(0, 10, 10)));
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(other, new Vector3(0, 0, 20)));
        Assert.Empty(failed);
        load.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(wall, new Vector3(12, 0, 12)));
        Assert.Equal(new[] { 2 }, failed);
    }
}
