/*
 * Provides the scene-building helpers shared by the world tests, then checks objectives placed in
 * the world. These are hit boxes and their counter, star-locked barriers backed by the save, a
 * pickup that parents what it touches, and a terrain that restores its heights. Trigger and
 * collision callbacks are driven by SendMessage or direct calls rather than by a physics step.
 * Save data is written to PlayerPrefs before the scene's first frame.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Base of the tests of the objectives placed in the world, with the scene-building helpers.
/// </summary>
public abstract class WorldTest : GameTest
{
    /// <summary>An object with a box collider, as the other side of a trigger or collision.</summary>
    protected static BoxCollider Body(string tag, Vector3 position, int layer = 0)
    {
        // Tag and layer are what hit boxes filter on, and the returned BoxCollider is what the
        // trigger messages pass as the other collider.
        var go = new GameObject(tag);
        go.tag = tag;
        go.layer = layer;
        go.transform.position = position;
        return go.AddComponent<BoxCollider>();
    }

    /// <summary>Builds a component on an inactive object, sets its fields, then wakes it as a scene load would.</summary>
    protected static T Build<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        // The object is switched off before the component is added, so its Awake and OnEnable wait
        // until the fields are set. The saved active state is put back afterwards, so an object
        // that started inactive stays inactive and leaves the component unwoken.
        bool active = go.activeSelf;
        go.SetActive(false);
        var component = go.AddComponent<T>();
        // Host.Set writes each field by name, so private serialized fields can be filled in.
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        go.SetActive(active);
        return component;
    }
}

/// <summary>
/// Hit boxes, the barrier, pickups and terrain reset.
/// </summary>
public class ObjectivesWorldTests : WorldTest
{
    [Fact]
    public void CheckHitboxes_CountsTheBoxesEnteredAndLeft()
    {
        var front = new GameObject("Front").AddComponent<HitBox>();
        var back = new GameObject("Back").AddComponent<HitBox>();
        var check = Build<CheckHitboxes>(new GameObject("Check"), ("HitBoxes", new[] { front, back }));
        var player = Body("Player", Vector3.zero);

        // SendMessage calls the hit boxes' trigger callbacks by name with the player's collider,
        // without any physics step.
        front.gameObject.SendMessage("OnTriggerEnter", player);
        back.gameObject.SendMessage("OnTriggerEnter", player);
        back.gameObject.SendMessage("OnTriggerStay", player);
        // Two entries count 2; the Stay on a box already entered does not add to it.
        Assert.Equal(2, check.Counter);
        front.gameObject.SendMessage("OnTriggerExit", player);
        Assert.Equal(1, check.Counter);
        // A body tagged Car entering leaves the count unchanged, so here only the Player is
        // counted.
        back.gameObject.SendMessage("OnTriggerEnter", Body("Car", Vector3.zero));
        Assert.Equal(1, check.Counter);
    }

    [Fact]
    public void HitBox_RaisesOnlyTheCheckedTriggerStatesForTheMatchingTagsOrLayers()
    {
        var tags = new GameObject("Tags").AddComponent<HitBox>();
        // This box checks the tags Car and Trailer, and only the Stay state.
        Host.Set(tags, "_checkingMode", CheckingMode.MultipleTags);
        Host.Set(tags, "_tags", new[] { "Car", "Trailer" });
        Host.Set(tags, "_triggerStateChecking", TriggerState.Stay);
        var layers = new GameObject("Layers").AddComponent<HitBox>();
        // This box keeps its default trigger states and matches by layer mask 1 << 8, which is
        // layer 8.
        Host.Set(layers, "_checkingMode", CheckingMode.Layer);
        Host.Set(layers, "_layer", (LayerMask)(1 << 8));
        var heard = new List<string>();
        tags.OnTriggerEntered.AddListener(() => heard.Add("tags enter"));
        tags.OnTriggerStayed.AddListener(() => heard.Add("tags stay"));
        layers.OnTriggerEntered.AddListener(() => heard.Add("layers enter"));
        layers.OnTriggerStayed.AddListener(() => heard.Add("layers stay"));
        layers.OnTriggerExited.AddListener(() => heard.Add("layers exit"));

        // The Trailer body has tag Trailer on layer 8, matching both boxes; the Player body on
        // layer 3 matches neither.
        foreach (var other in new[] { Body("Trailer", Vector3.zero, 8), Body("Player", Vector3.zero, 3) })
        {
            foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
            {
                tags.gameObject.SendMessage(message, other);
                layers.gameObject.SendMessage(message, other);
            }
        }
        // Only the Trailer is heard. The tag box raises its Stay alone, and the layer box raises
        // Enter and Exit but not Stay under its default states.
        Assert.Equal(new[] { "layers enter", "tags stay", "layers exit" }, heard);
    }

    [Fact]
    public void Barrier_ShowsTheSavedStarsAndUnlocksIntoTheSaveOnlyWithEnoughStars()
    {
        // The save holds 4 stars in total; barrier 1 needs 3 and barrier 2 needs 10.
        PlayerPrefs.SetString("SaveFileKey", JsonUtility.ToJson(new PlayerProgressData { TotalStars = 4, BarriersData = new[] { new BarrierData { ID = 1, Stars = 3 }, new BarrierData { ID = 2, Stars = 10 } } }));
        var images = new[] { new GameObject("Lock"), new GameObject("Star") };
        var labels = new[] { new GameObject("Label").AddComponent<Text>(), new GameObject("Label").AddComponent<Text>() };
        var open = Build<Barrier>(new GameObject("Open"), ("ID", 1), ("_lockImage", images[0]), ("_starImage", images[1]), ("_starsLabel", labels[0]));
        // The closed barrier gets no lock or star image, only a label.
        var closed = Build<Barrier>(new GameObject("Closed"), ("ID", 2), ("_starsLabel", labels[1]));
        var heard = new List<string>();
        foreach (var barrier in new[] { open, closed })
        {
            barrier.OnCanBeUnlocked += id => heard.Add("can " + id);
            barrier.OnUnlocked += (id, stars) => heard.Add("unlocked " + id + " " + stars);
            barrier.OnButtonPressed += (id, can) => heard.Add("pressed " + id + " " + can);
        }

        Host.Frame();
        // Each label reads the total stars over that barrier's requirement.
        Assert.Equal(new[] { "4/3", "4/10" }, new[] { labels[0].text, labels[1].text });
        closed.Unlock();
        closed.OnClick();
        open.Unlock();
        // Barrier 1's can-unlock was raised during the first frame, before any call, since 4 is at
        // least 3. Unlock on barrier 2 raised nothing, and OnClick reported it as not unlockable.
        // The unlock of barrier 1 carries its 3 stars.
        Assert.Equal(new[] { "can 1", "pressed 2 False", "unlocked 1 3" }, heard);
        Assert.True(open.IsUnlocked && !closed.IsUnlocked);
        // Unlocking hides the lock and star images and disables the label.
        Assert.False(images[0].activeSelf || images[1].activeSelf || labels[0].enabled);

        // Reloading after ForgetProgress shows that barrier 1's unlock was written to the save and
        // that barrier 2 stayed locked.
        ForgetProgress();
        SaveSystem.Load();
        Assert.True(SaveSystem.GetBarrierByID(1).IsUnlocked);
        Assert.False(SaveSystem.GetBarrierByID(2).IsUnlocked);
    }

    [Fact]
    public void Pickup_HoldsWhatItTouchesAndReleasesItOnExit()
    {
        var holder = new GameObject("Holder").transform;
        var pickup = Build<Pickup>(new GameObject("Magnet"), ("_parentWhenPickup", holder));
        var first = Body("Box", Vector3.zero);
        var second = Body("Box", Vector3.one);

        // The public OnCollisionEnter is called directly; below, the same callback is reached by
        // message.
        pickup.OnCollisionEnter(Host.CollisionWith(first));
        Assert.Equal(holder, first.transform.parent);
        pickup.gameObject.SendMessage("OnCollisionEnter", Host.CollisionWith(second));
        // Touching a second body releases the first to the scene root, so only one body is held at
        // a time.
        Assert.Null(first.transform.parent);
        Assert.Equal(holder, second.transform.parent);
        pickup.gameObject.SendMessage("OnCollisionExit", Host.CollisionWith(second));
        // Ending the collision with the held body releases it.
        Assert.Null(second.transform.parent);
    }

    [Fact]
    public void TerrainReset_GivesTheTerrainBackItsHeightsWhenDisabled()
    {
        var data = new TerrainData { heightmapResolution = 9 };
        var heights = data.GetHeights(0, 0, 9, 9);
        // Row 4, column 2 is raised to 0.5 so the saved heights are not all flat.
        heights[4, 2] = 0.5f;
        data.SetHeights(0, 0, heights);
        var go = new GameObject("Terrain");
        // The object is kept inactive until the Terrain has its data, so TerrainReset wakes with
        // the terrain already set, as Build does for its fields.
        go.SetActive(false);
        go.AddComponent<Terrain>().terrainData = data;
        go.AddComponent<TerrainReset>();
        go.SetActive(true);

        // Heights are indexed [y, x], so the 2x2 block written at x 1, y 3 covers rows 3 to 4 and
        // columns 1 to 2. Its 0.3 lands at [4,1], and its 0.4 replaces the 0.5 at [4,2].
        data.SetHeights(1, 3, new float[2, 2] { { 0.1f, 0.2f }, { 0.3f, 0.4f } });
        Assert.Equal(0.3f, data.GetHeights(0, 0, 9, 9)[4, 1]);
        go.SetActive(false);
        // Disabling the object restores the full height grid as it was when enabled, including the
        // 0.5 at [4,2].
        Assert.Equal(heights, data.GetHeights(0, 0, 9, 9));
    }
}
