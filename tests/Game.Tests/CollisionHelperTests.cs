/*
 * Checks the small collision and hierarchy helper components. Tests build GameObjects and send
 * them OnCollisionEnter or OnTriggerEnter messages carrying bodies made by Body. They run a frame
 * through Host wherever Destroy must take effect. Destruction is checked with ==, which is true
 * against null for a destroyed Unity object. Positions are compared either exactly with
 * Assert.Equal or within Vector3's tolerance with ==.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using Xunit;

public class CollisionHelperTests : GameTest
{
    /// <summary>
    /// The helpers decide by the tag of what hit them, so each body is tagged on its object.
    /// </summary>
    private static Collider Body(string tag)
    {
        var body = new GameObject(tag + "Body");
        body.tag = tag;
        return body.AddComponent<Collider>();
    }

    [Fact]
    public void DestroyOnCollision_DestroysItsObjectOnlyWhenHitByTheTag()
    {
        var target = new GameObject("Target");
        target.AddComponent<DestroyOnCollision>().TagMask = "Player";

        // An Untagged hit leaves the target alive. The Player hit destroys it, which shows only
        // after a frame because Destroy is deferred to the end of the frame.
        target.SendMessage("OnCollisionEnter", Host.CollisionWith(Body("Untagged")));
        Host.Frame();
        Assert.True(target != null);

        target.SendMessage("OnCollisionEnter", Host.CollisionWith(Body("Player")));
        Host.Frame();
        Assert.True(target == null);
    }

    [Fact]
    public void GenericCollisionTrigger_OneShotReportsTheFirstMatchingHitOnly()
    {
        var target = new GameObject("Target");
        var trigger = target.AddComponent<GenericCollisionTrigger>();
        trigger.TagMask = "Player";
        trigger.OneShot = true;
        var hits = new List<GameObject>();
        // The list records each object the handler reports.
        trigger.CollisionHandler.AddListener(hits.Add);

        target.SendMessage("OnCollisionEnter", Host.CollisionWith(Body("Enemy")));
        target.SendMessage("OnCollisionEnter", Host.CollisionWith(Body("Player")));
        target.SendMessage("OnCollisionEnter", Host.CollisionWith(Body("Player")));

        // The Enemy hit is skipped, the first Player hit is reported and the second is not. The
        // reported object is the trigger's own, not the body that hit it.
        Assert.Equal(new[] { target }, hits);
    }

    [Fact]
    public void GenericCollisionTrigger_ReportsEveryMatchingTriggerWithoutOneShot()
    {
        var target = new GameObject("Target");
        var trigger = target.AddComponent<GenericCollisionTrigger>();
        trigger.TagMask = "Player";
        int entered = 0;
        int collided = 0;
        trigger.TriggerHandler.AddListener(go => entered++);
        trigger.CollisionHandler.AddListener(go => collided++);

        // OnTriggerEnter is sent a Collider rather than a Collision. Each Player entry counts and
        // the Enemy entry does not, and triggers never reach CollisionHandler.
        target.SendMessage("OnTriggerEnter", Body("Player"));
        target.SendMessage("OnTriggerEnter", Body("Player"));
        target.SendMessage("OnTriggerEnter", Body("Enemy"));

        Assert.Equal(2, entered);
        Assert.Equal(0, collided);
    }

    [Fact]
    public void DestroyChilderenOnDestroy_TakesTheListedObjectsAlong()
    {
        var owner = new GameObject("Owner");
        var listed = new GameObject("Listed");
        var other = new GameObject("Other");
        // Neither object is parented to the owner; only the one listed in children goes with it.
        owner.AddComponent<DestroyChilderenOnDestroy>().children = new[] { listed };

        Object.Destroy(owner);
        Host.Frame();

        Assert.True(listed == null);
        Assert.True(other != null);
    }

    [Fact]
    public void DetatchFromParent_MovesItsObjectToTheRootWhereItStands()
    {
        var parent = new GameObject("Parent");
        parent.transform.position = new Vector3(10, 0, 0);
        var child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        // The child is at (11,0,0) in world space. Adding DetatchFromParent to an active object
        // unparents it at once, so moving the parent afterwards leaves the child where it was,
        // checked exactly by Assert.Equal.
        child.transform.localPosition = new Vector3(1, 0, 0);

        child.AddComponent<DetatchFromParent>();
        parent.transform.position = Vector3.zero;

        Assert.Null(child.transform.parent);
        Assert.Equal(new Vector3(11, 0, 0), child.transform.position);
    }

    [Fact]
    public void RandomGOPicker_ReplacesTheRootsBodyWithARandomOneOnAwake()
    {
        var root = new GameObject("Root").transform;
        root.position = new Vector3(0, 0, 5);
        root.rotation = Quaternion.Euler(0, 90, 0);
        var old = new GameObject("OldBody");
        old.transform.SetParent(root);
        var bodies = new[] { new GameObject("Red"), new GameObject("Blue"), new GameObject("Green") };

        var holder = new GameObject("Picker");
        // The picker stays inactive until Root and Bodies are set, so its Awake sees them on
        // activation.
        holder.SetActive(false);
        var picker = holder.AddComponent<RandomGOPicker>();
        picker.Root = root;
        picker.Bodies = bodies;
        picker.PosOffset = new Vector3(0, 1, 0);
        holder.SetActive(true);
        Host.Frame();

        // The old body is gone after the frame, and the root holds one clone, whose name has the
        // (Clone) suffix from Instantiate.
        Assert.True(old == null);
        Assert.Equal(1, root.childCount);
        Transform body = root.GetChild(0);
        Assert.Contains(body.name, new[] { "Red(Clone)", "Blue(Clone)", "Green(Clone)" });
        // == allows a small float error. The clone should sit at the root's position plus
        // PosOffset, (0,1,5), be turned a further -3 degrees about Z from the root, and be scaled
        // to 2 on each axis.
        Assert.True(new Vector3(0, 1, 5) == body.position);
        Assert.True(root.rotation * Quaternion.Euler(0, 0, -3) == body.rotation);
        Assert.True(new Vector3(2, 2, 2) == body.localScale);
    }
}
