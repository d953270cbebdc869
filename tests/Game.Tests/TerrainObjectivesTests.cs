/*
 * Tests terrain brushes and the dump and flatten objectives on a 33 x 33 height map spanning 32 x
 * 10 x 32 world units, with every cell starting at 0.5, that is 5 units high. Brush puts a
 * full-weight alpha at (10, 6, 20) over cell (10, 20); tests enable a modifier, pump frames and
 * read single cells through Height. Dump and flatten targets get OnTriggerEnter and OnTriggerExit
 * by SendMessage. Objectives listen to OnDumpTargetReached and are set Active after one frame. Dug
 * heights are compared to 2 decimals because each frame's digging adds float error.
 */
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Terrain editing and the objectives built on it: digging and loading into a dump target, and
/// bulldozing inside a flatten target.
/// </summary>
public class TerrainObjectivesTests : WorldTest
{
    /// <summary>
    /// 33 samples over 32 units gives one unit per cell, so world x and z map straight to column
    /// and row.
    /// </summary>
    private readonly TerrainData data = new TerrainData { heightmapResolution = 33, size = new Vector3(32, 10, 32) };
    /// <summary>
    /// The untouched height map, kept so tests can check that edits are fully given back.
    /// </summary>
    private readonly float[,] start;

    public TerrainObjectivesTests()
    {
        // Height arrays are indexed [row, column], that is [z, x], as SetHeights and GetHeights
        // expect.
        start = new float[33, 33];
        for (int y = 0; y < 33; y++)
        {
            for (int x = 0; x < 33; x++) start[y, x] = 0.5f;
        }
        data.SetHeights(0, 0, start);
        var terrain = new GameObject("Terrain").AddComponent<Terrain>();
        // The tag marks this terrain as the one the height requirement measures against.
        terrain.tag = "TerrainObjective";
        terrain.terrainData = data;
        // The terrain's collider, its top at the height map's 0.5 x 10.
        var ground = terrain.gameObject.AddComponent<BoxCollider>();
        ground.center = new Vector3(16, 2.5f, 16);
        ground.size = new Vector3(32, 5, 32);
    }

    /// <summary>A brush of 3 x 3 full-weight cells at (10, 6, 20), over height-map cell (10, 20).</summary>
    private static T Brush<T>(GameObject go) where T : TerrainModifier
    {
        go.transform.position = new Vector3(10, 6, 20);
        var alpha = go.AddComponent<BakedAlphaArray>();
        alpha.texRes = 3;
        alpha.alphaShapeFlat = Enumerable.Repeat(1f, 9).ToArray();
        // The collider is the one tests pass to OnTriggerEnter when the brush enters a truck or
        // zone.
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    /// <summary>An excavator bucket's brush on an arm at (10, 6, 20), closed at 30 degrees.</summary>
    private static ExcavatorTerrainModifier Bucket()
    {
        var arm = new GameObject("Arm").transform;
        arm.position = new Vector3(10, 6, 20);
        arm.localEulerAngles = new Vector3(30, 0, 0);
        var bucketObject = new GameObject("Bucket");
        // As a child of the arm, the bucket tilts with it, so setting the arm's angle closes or
        // opens the bucket.
        bucketObject.transform.SetParent(arm);
        return Brush<ExcavatorTerrainModifier>(bucketObject);
    }

    private float Height(int x, int y)
    {
        // GetHeights takes x (column) first and y (row) second and returns a 1 x 1 array.
        return data.GetHeights(x, y, 1, 1)[0, 0];
    }

    [Fact]
    public void TerrainModifier_LowersTheHeightsUnderTheSlidersBrushAndGivesThemBack()
    {
        var go = new GameObject("Brush");
        var modifier = Brush<TerrainModifier>(go);
        var vertical = new GameObject("Vertical").AddComponent<Slider>();
        var horizontal = new GameObject("Horizontal").AddComponent<Slider>();
        vertical.maxValue = horizontal.maxValue = 32;
        vertical.value = 20;
        horizontal.value = 10;
        // The sliders place the brush: horizontal sets x and vertical sets z, while y stays at 6.
        var sliders = go.AddComponent<TestTerrainDeforamtion>();
        sliders.vertSlider = vertical;
        sliders.horizSlider = horizontal;
        // The modifier is not enabled yet, so 30 frames leave every height as it started.
        Host.Frames(30);
        Assert.Equal(start, data.GetHeights(0, 0, 33, 33));

        // Once enabled, 60 frames lower the 3 x 3 cells 9..11 by 0.2 to 0.3, while cell 12 just
        // outside the brush stays exactly at 0.5.
        modifier.SetEnabledState(true);
        Host.Frames(60);
        Assert.Equal(0.3f, Height(10, 20), 2);
        Assert.Equal(0.3f, Height(9, 19), 2);
        Assert.Equal(0.5f, Height(12, 20));

        // Moving to x = 20 for half as many frames gives half the drop, 0.4, and the first spot
        // keeps its 0.3.
        horizontal.value = 20;
        Host.Frames(30);
        Assert.Equal(new Vector3(20, 6, 20), go.transform.localPosition);
        Assert.Equal(0.4f, Height(20, 20), 2);
        Assert.Equal(0.3f, Height(10, 20), 2);

        // Destroying the brush returns every cell it lowered, at both spots, to the starting
        // heights.
        Object.Destroy(go);
        Host.Frame();
        Assert.Equal(start, data.GetHeights(0, 0, 33, 33));
    }

    [Theory]
    [InlineData(7f, false, true)]
    [InlineData(9.5f, false, false)]
    [InlineData(7f, true, false)]
    public void TerrainModifier_WithTheHeightRequirementDigsOnlyWithinMinHeightOfTheTaggedTerrain(float y, bool overTruck, bool digs)
    {
        var modifier = Brush<TerrainModifier>(new GameObject("Brush"));
        // Brush heights against the 5-unit surface: at 7 (2 above) it digs, at 9.5 (4.5 above) it
        // does not. With a Truck body at 5.5 between brush and ground, the 7 case stops digging
        // too.
        modifier.transform.position = new Vector3(10, y, 20);
        modifier.HasHeightRequirement = true;
        modifier.SetEnabledState(true);
        if (overTruck) Body("Truck", new Vector3(10, 5.5f, 20));
        Host.Frames(60);
        Assert.Equal(digs ? 0.3f : 0.5f, Height(10, 20), 2);
    }

    [Theory]
    [InlineData(2f, 0.5f)]
    [InlineData(30f, 0.5f)]
    [InlineData(3f, 0.3f)]
    public void TerrainModifier_DigsOnlyWhereTheWholeBrushFitsTheHeightMap(float x, float height)
    {
        var go = new GameObject("Brush");
        var modifier = Brush<TerrainModifier>(go);
        // A 7 x 7 brush reaches 3 cells either side. At x = 3 it covers columns 0..6 and digs. At
        // x = 2 it would need column -1 and at x = 30 column 33, past the last index 32, so
        // neither digs.
        go.GetComponent<BakedAlphaArray>().texRes = 7;
        go.GetComponent<BakedAlphaArray>().alphaShapeFlat = Enumerable.Repeat(1f, 49).ToArray();
        go.transform.position = new Vector3(x, 6, 20);
        modifier.SetEnabledState(true);
        Host.Frames(60);
        Assert.Equal(height, Height((int)x, 20), 2);
    }

    [Theory]
    [InlineData(false, 300f)]
    [InlineData(true, 70f)]
    public void DumpTarget_FilledByTheDiggingBucketCompletesTheObjective(bool loader, float openAngle)
    {
        var machine = new GameObject("Machine");
        var arm = new GameObject("Arm").transform;
        arm.SetParent(machine.transform);
        arm.position = new Vector3(10, 6, 20);
        arm.localEulerAngles = new Vector3(30, 0, 0);
        var bucketObject = new GameObject("Bucket");
        bucketObject.tag = "SandDump";
        bucketObject.transform.SetParent(arm);
        var bucket = Brush<ExcavatorTerrainModifier>(bucketObject);
        // The same rig serves both bucket types; only the type and the opening angle differ.
        bucket.myBucketType = loader ? ExcavatorTerrainModifier.BucketType.Loader : ExcavatorTerrainModifier.BucketType.Excavator;
        // With maxSand 1.8, the 9 brush cells can each lose at most 0.2, since 9 x 0.2 = 1.8.
        bucket.terrainSubtractFactor = 0.1f;
        bucket.maxSand = 1.8f;
        // Lets the same body drive either controller's bucketInput. The controller is disabled, so
        // its own update does not touch the value set here.
        System.Action<float> input;
        if (loader)
        {
            var controller = machine.AddComponent<LoaderController>();
            controller.enabled = false;
            input = value => controller.bucketInput = value;
        }
        else
        {
            var controller = machine.AddComponent<ExcavatorController>();
            controller.enabled = false;
            input = value => controller.bucketInput = value;
        }
        machine.AddComponent<AntiBucketCheat>();

        var truck = new GameObject("TruckBed");
        truck.tag = "SandDump";
        var target = truck.AddComponent<DumpTarget>();
        target.TargetSandAmount = 1.5f;
        target.SandMesh = new GameObject("Sand").transform;
        target.markerMesh = truck.AddComponent<MeshRenderer>();
        MissionObjective objective;
        if (loader)
        {
            var loaderObjective = new GameObject("Objective").AddComponent<LoaderObjective>();
            target.OnDumpTargetReached.AddListener(loaderObjective.Complete);
            objective = loaderObjective;
        }
        else
        {
            var excavatorObjective = new GameObject("Objective").AddComponent<ExcavatorObjective>();
            target.OnDumpTargetReached.AddListener(excavatorObjective.Complete);
            objective = excavatorObjective;
        }
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);

        Host.Frames(30);
        Assert.Equal(0.5f, Height(10, 20));
        // Digging waits for bucket input: 30 frames left the cell exactly at 0.5. After input,
        // even 150 frames stop at 0.3 because the bucket is full at 1.8.
        input(0.5f);
        Host.Frames(150);
        Assert.Equal(0.3f, Height(10, 20), 2);

        // The bucket is reported inside the truck bed before it opens, so the load goes into the
        // target and not back onto the ground.
        truck.SendMessage("OnTriggerEnter", bucketObject.GetComponent<Collider>());
        arm.localEulerAngles = new Vector3(openAngle, 0, 0);
        Host.Frames(30);
        // The sand mesh scale matches the 1.8 dumped over the target of 1.5, that is 1.2. The
        // target is passed, so the marker turns green, the objective completes and the dug cell
        // stays at 0.3.
        Assert.Equal(1.2f, target.SandMesh.localScale.y);
        Assert.Equal(Color.green, target.markerMesh.material.GetColor("_Color"));
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        Assert.Equal(0.3f, Height(10, 20), 2);
    }

    [Fact]
    public void DumpTarget_TwoFullExcavatorBucketsFillATruckOfTwiceTheirSize()
    {
        var bucket = Bucket();
        var arm = bucket.transform.parent;
        // A 7 x 7 brush of 49 cells. Bucket capacity and truck target keep their defaults, under
        // which one full load leaves the objective Active and a second completes it.
        bucket.GetComponent<BakedAlphaArray>().texRes = 7;
        bucket.GetComponent<BakedAlphaArray>().alphaShapeFlat = Enumerable.Repeat(1f, 49).ToArray();
        var truck = new GameObject("TruckBed");
        var target = truck.AddComponent<DumpTarget>();
        target.SandMesh = new GameObject("Sand").transform;
        target.markerMesh = truck.AddComponent<MeshRenderer>();
        var objective = new GameObject("Objective").AddComponent<ExcavatorObjective>();
        target.OnDumpTargetReached.AddListener(objective.Complete);
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);
        bucket.SetEnabledState(true);
        truck.SendMessage("OnTriggerEnter", bucket.GetComponent<Collider>());

        // Each pass closes the arm to dig for 120 frames, then opens it to 300 for 60 frames to
        // empty into the truck.
        foreach (var state in new[] { MissionObjectiveState.Active, MissionObjectiveState.Complete })
        {
            arm.localEulerAngles = new Vector3(30, 0, 0);
            Host.Frames(120);
            arm.localEulerAngles = new Vector3(300, 0, 0);
            Host.Frames(60);
            Assert.Equal(state, objective.ObjectiveState);
        }
    }

    [Fact]
    public void ExcavatorTerrainModifier_PoursTheSandBackOntoTheGroundOutsideATruck()
    {
        var bucket = Bucket();
        var arm = bucket.transform.parent;
        bucket.terrainSubtractFactor = 0.1f;
        // 0.9 spread over 9 cells is 0.1 each, so the bucket is full once the cell reaches 0.4.
        bucket.maxSand = 0.9f;
        bucket.SetEnabledState(true);
        Host.Frames(120);
        Assert.Equal(0.4f, Height(10, 20), 2);

        // Opening with no truck pours the load back, returning the cell to 0.5.
        arm.localEulerAngles = new Vector3(300, 0, 0);
        Host.Frames(120);
        Assert.Equal(0.5f, Height(10, 20), 2);
    }

    [Fact]
    public void ExcavatorTerrainModifier_OpenedOverATruckLeavesTheGroundAlone()
    {
        var bucket = Bucket();
        var arm = bucket.transform.parent;
        bucket.terrainSubtractFactor = 0.1f;
        bucket.SetEnabledState(true);
        Host.Frames(60);
        Assert.Equal(0.4f, Height(10, 20), 2);

        // ToggleInTruck marks the bucket as over a truck without a trigger, so opening it leaves
        // the dug cell at 0.4.
        bucket.ToggleInTruck(true, new GameObject("Truck").AddComponent<DumpTarget>());
        arm.localEulerAngles = new Vector3(300, 0, 0);
        Host.Frames(60);
        Assert.Equal(0.4f, Height(10, 20), 2);
    }

    [Fact]
    public void BulldozerObjective_CompletesOnceTheBladeHasMovedEnoughGroundInsideTheZone()
    {
        var blade = new GameObject("Blade");
        blade.tag = "Flatten";
        var modifier = Brush<BulldozerTerrainModifier>(blade);
        Host.Set(modifier, "_isEnabled", true);
        var zone = new GameObject("Zone");
        zone.tag = "Flatten";
        var target = zone.AddComponent<FlattenTarget>();
        // The objective completes between 10 and 20 frames after the blade enters the zone.
        target.TargetSandAmount = 0.5f;
        var objective = new GameObject("Objective").AddComponent<BulldozerObjective>();
        target.OnDumpTargetReached.AddListener(objective.Complete);
        int reached = 0;
        target.OnDumpTargetReached.AddListener(() => reached++);
        Host.Frame();
        objective.SetObjectiveState(MissionObjectiveState.Active);

        // The blade and the zone share the Flatten tag; the blade entering the zone starts the
        // count toward TargetSandAmount.
        zone.SendMessage("OnTriggerEnter", blade.GetComponent<Collider>());
        Host.Frames(10);
        Assert.Equal(MissionObjectiveState.Active, objective.ObjectiveState);
        Host.Frames(10);
        Assert.Equal(MissionObjectiveState.Complete, objective.ObjectiveState);
        // Ten more frames after completion still give one call, so the event fires only once.
        Host.Frames(10);
        Assert.Equal(1, reached);

        // After the blade leaves the zone, the ground under it stops changing.
        zone.SendMessage("OnTriggerExit", blade.GetComponent<Collider>());
        float height = Height(10, 20);
        Host.Frames(10);
        Assert.Equal(height, Height(10, 20));
    }
}
