/*
 * Drives forklift pallets with trigger messages and checks ForkliftPalleteObjective's count for
 * each drop-off. Each pallet's events go out through its own ForkliftPalleteEvents relay and reach
 * the objective's relay, which forwards placed, removed, connected and disconnected calls. The
 * objective completes only when every container's currentPalletes reaches its requiredPalletes.
 * Setting the objective up also tags the pallets and drop-offs from their enums.
 */
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Forklift pallets: placing, removing and stacking pallets reaches the objective over the event
/// bus, and it completes when every drop-off holds enough pallets.
/// </summary>
public class ForkliftTests : WorldTest
{
    /// <summary>
    /// The tests treat touching this fork collider as carrying a pallet.
    /// </summary>
    private readonly BoxCollider fork = Body("PalleteFork", Vector3.zero);
    private ForkliftPalleteObjective objective;

    private ForkliftPallete Pallet(int id, Vector3 position)
    {
        var go = new GameObject("Pallet" + id);
        go.transform.position = position;
        go.AddComponent<BoxCollider>();
        var pallet = go.AddComponent<ForkliftPallete>();
        pallet.ID = id;
        pallet.markerMesh = new GameObject("Marker").AddComponent<MeshRenderer>();
        pallet.boundsCollider = new GameObject("Bounds").AddComponent<BoxCollider>();
        pallet.boundsCollider.transform.SetParent(go.transform, false);
        // The bounds collider is 0.4 high and centred on the pallet, since it keeps a zero local
        // position under the pallet.
        pallet.boundsCollider.size = new Vector3(1, 0.4f, 1);
        var events = Build<ForkliftPalleteEvents>(go, ("_isRaising", true));
        pallet.PalletePlaced.AddListener(events.OnPalletePlaced);
        pallet.PalleteRemoved.AddListener(events.OnPalleteRemoved);
        pallet.PalleteConnected.AddListener(events.OnPalleteConnected);
        pallet.PalleteDisconnected.AddListener(events.OnPalleteDisconnected);
        return pallet;
    }

    private ForkliftPalleteObjective.DropOffContainer DropOff(PalleteTypes pallets, PalleteDropoff dropOff, int required, params ForkliftPallete[] members)
    {
        var zone = new GameObject(dropOff.ToString());
        zone.AddComponent<BoxCollider>();
        // Each container pairs a pallet tag and a drop-off tag with its pallets and the number
        // required.
        return new ForkliftPalleteObjective.DropOffContainer { palleteTag = pallets, dropoffTag = dropOff, DropOff = zone, Pallets = members, requiredPalletes = required };
    }

    private void Objective(params ForkliftPalleteObjective.DropOffContainer[] dropOffs)
    {
        var go = new GameObject("ForkliftObjective");
        objective = go.AddComponent<ForkliftPalleteObjective>();
        objective.PalleteDropoffPoints = dropOffs;
        var relay = Build<ForkliftPalleteObjectiveEvents>(go, ("_isListen", true));
        relay.PalletePlaced.AddListener(objective.OnPalletePlaced);
        relay.PalleteRemoved.AddListener(objective.OnPalleteRemoved);
        relay.PalleteConnected.AddListener(objective.OnPalleteConnected);
        relay.PalleteDisconnected.AddListener(objective.OnPalleteDisconnected);
        Host.Frame();
        // The objective is activated only after a frame, once both relays are wired.
        objective.SetObjectiveState(MissionObjectiveState.Active);
    }

    private static void Touch(ForkliftPallete pallet, Collider other, string message = "OnTriggerEnter")
    {
        pallet.gameObject.SendMessage(message, other);
    }

    [Fact]
    public void ForkliftPalleteObjective_CompletesWhenEachDropOffHoldsItsPallets()
    {
        var bottom = Pallet(1, Vector3.zero);
        var top = Pallet(2, new Vector3(0, 0.5f, 0));
        var carried = Pallet(3, new Vector3(5, 0, 0));
        var a = DropOff(PalleteTypes.Pallete2, PalleteDropoff.Dropoff2, 2, bottom, top);
        var b = DropOff(PalleteTypes.Pallete3, PalleteDropoff.Dropoff3, 1, carried);
        Objective(a, b);
        Assert.Equal("Pallete2", top.tag);
        Assert.Equal("Dropoff3", b.DropOff.tag);

        // Touching the fork and then the drop-off does not count the pallet; it is counted once it
        // leaves the fork while inside the drop-off.
        Touch(carried, fork);
        Touch(carried, b.DropOff.GetComponent<Collider>());
        Assert.Equal(0, b.currentPalletes);
        Touch(carried, fork, "OnTriggerExit");
        Assert.Equal(1, b.currentPalletes);

        Touch(bottom, a.DropOff.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(Color.green, bottom.markerMesh.material.GetColor("_Color"));
        Assert.Equal(1, a.currentPalletes);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);

        // Top, at 0.5, touches bottom and bottom touches top, since each side gets a trigger
        // message. The stacked pallet counts for the drop-off under it without touching it, which
        // brings the count to 2 and completes the objective.
        Touch(top, bottom.GetComponent<Collider>());
        Touch(bottom, top.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(Color.green, top.markerMesh.material.GetColor("_Color"));
        Assert.Equal(2, a.currentPalletes);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
    }

    [Fact]
    public void ForkliftPalleteObjective_CountsOnlyPalletsOnTheirOwnDropOffAndRecountsOnRemoval()
    {
        var first = Pallet(1, Vector3.zero);
        var second = Pallet(2, new Vector3(2, 0, 0));
        var beside = Pallet(3, new Vector3(2, 0.1f, 0));
        var a = DropOff(PalleteTypes.Pallete1, PalleteDropoff.Dropoff1, 2, first, second, beside);
        var b = DropOff(PalleteTypes.Pallete2, PalleteDropoff.Dropoff2, 0);
        Objective(a, b);

        // A pallet of container a on b's drop-off is counted for neither, and its marker ends red.
        Touch(first, b.DropOff.GetComponent<Collider>());
        Touch(second, a.DropOff.GetComponent<Collider>());
        // Beside sits just 0.1 above second, and unlike the 0.5 stack in the first test it is not
        // counted: a stays at 1.
        Touch(beside, second.GetComponent<Collider>());
        Touch(second, beside.GetComponent<Collider>());
        Assert.Equal(1, a.currentPalletes);
        // Second leaving a's drop-off drops the count to 0, so removal lowers the count as well as
        // placing raises it.
        Touch(second, a.DropOff.GetComponent<Collider>(), "OnTriggerExit");
        Assert.Equal(0, a.currentPalletes);
        Host.Frame();
        Assert.Equal(Color.red, first.markerMesh.material.GetColor("_Color"));
        // Container b needs no pallets, but a is short, so the objective stays active.
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
    }
}
