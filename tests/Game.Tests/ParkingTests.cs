/*
 * Drives ParkingObjective and ParkSpot by sending trigger messages and running frames, then checks
 * the spot's line color, the parking text and the objective state. Each test builds a spot with
 * two ParkHitBox children and a renderer that uses spotMaterial. It then enters the car into the
 * hit boxes and calls Stay, which sends OnTriggerStay to the spot once per 0.1 s frame. The car
 * body keeps its default rotation unless the theory turns it.
 */
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Parking: the car inside the spot with every hit box touched, facing the spot's way, completes it
/// after the countdown.
/// </summary>
public class ParkingTests : WorldTest
{
    /// <summary>
    /// Every renderer from Renderers shares this material, so its "_Color" property is where the
    /// spot's feedback color is read.
    /// </summary>
    private readonly Material spotMaterial = new Material();
    private readonly GameObject text = new GameObject("ParkingText");
    /// <summary>
    /// One collider stands for the car in all tests. The theory rotates its transform to test
    /// facing away.
    /// </summary>
    private readonly BoxCollider car = Body("Car", new Vector3(0, 0, 0.5f));

    private ParkHitBox[] HitBoxes(Transform spot)
    {
        // Two hit boxes are parented under the spot. The theory shows that touching only one of
        // them is not enough for the countdown to run.
        var boxes = new ParkHitBox[2];
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i] = new GameObject("HitBox" + i).AddComponent<ParkHitBox>();
            boxes[i].transform.SetParent(spot);
        }
        return boxes;
    }

    private MeshRenderer[] Renderers()
    {
        var renderer = new GameObject("Lines").AddComponent<MeshRenderer>();
        renderer.sharedMaterial = spotMaterial;
        return new[] { renderer };
    }

    /// <summary>Runs frames with the car staying in the spot, as the physics step reports it.</summary>
    private static void Stay(Component spot, Collider car, float seconds)
    {
        // With 0.1 s steps, 2.5 s gives about 25 stay-and-frame pairs. Because t is summed in
        // floats, the exact count can be off by one.
        for (float t = 0; t < seconds; t += 0.1f)
        {
            spot.gameObject.SendMessage("OnTriggerStay", car);
            Host.Frame(0.1f);
        }
    }

    [Fact]
    public void ParkingObjective_CompletesAfterTheCarStaysParkedForTheCountdown()
    {
        var spot = new GameObject("Spot").AddComponent<ParkingObjective>();
        spot.ParkHitBox = HitBoxes(spot.transform);
        spot.meshRenderer = Renderers();
        spot.ParkingText = text;
        // One frame lets the component start before its state is set to Active.
        Host.Frame();
        spot.SetObjectiveState(MissionObjectiveState.Active);
        // Every hit box must be entered before staying in the spot counts.
        foreach (var box in spot.ParkHitBox) box.gameObject.SendMessage("OnTriggerEnter", car);

        // After 2.5 s the lines are green and the text is hidden, but the objective is still
        // Active, so the countdown is longer than 2.5 s.
        Stay(spot, car, 2.5f);
        Assert.Equal(Color.green, spotMaterial.GetColor("_Color"));
        Assert.False(text.activeSelf);
        Assert.Equal(MissionObjectiveState.Active, spot.ObjectiveState);

        // Leaving turns the lines red and shows the text again. The hit boxes are not re-entered
        // afterwards, yet the car still counts when it stays again.
        spot.gameObject.SendMessage("OnTriggerExit", car);
        Assert.Equal(Color.red, spotMaterial.GetColor("_Color"));
        Assert.True(text.activeSelf);
        // After the exit, 2.5 s is still too short and 3.5 s in total completes it. So the
        // countdown restarts from zero on exit and ends between 2.5 and 3.5 s, and completing
        // deactivates the spot.
        Stay(spot, car, 2.5f);
        Assert.Equal(MissionObjectiveState.Active, spot.ObjectiveState);
        Stay(spot, car, 1f);
        Assert.Equal(MissionObjectiveState.Complete, spot.ObjectiveState);
        Assert.False(spot.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 0f)]
    [InlineData(true, 180f)]
    public void ParkingObjective_DoesNotCountWithAFreeHitBoxOrFacingAway(bool allBoxes, float carYaw)
    {
        var spot = new GameObject("Spot").AddComponent<ParkingObjective>();
        spot.ParkHitBox = HitBoxes(spot.transform);
        spot.meshRenderer = Renderers();
        spot.ParkingText = text;
        Host.Frame();
        spot.SetObjectiveState(MissionObjectiveState.Active);
        car.transform.rotation = Quaternion.Euler(0, carYaw, 0);
        spot.ParkHitBox[0].gameObject.SendMessage("OnTriggerEnter", car);
        // A stay message on a hit box marks it as touched, just as an enter does.
        if (allBoxes) spot.ParkHitBox[1].gameObject.SendMessage("OnTriggerStay", car);

        Stay(spot, car, 5f);
        Assert.Equal(MissionObjectiveState.Active, spot.ObjectiveState);
        // In both cases the lines stay yellow, the objective stays Active and count stays 0 for
        // the full 5 s.
        Assert.Equal(Color.yellow, spotMaterial.GetColor("_Color"));
        Assert.Equal(0, spot.count);
    }

    [Fact]
    public void ParkSpot_CompletesThroughItsParkTimer()
    {
        var go = new GameObject("ParkSpot");
        go.AddComponent<ParkTimer>();
        // Build gets the field names paired with their values. The ParkTimer on the same object
        // does the timing.
        var spot = Build<ParkSpot>(go, ("ParkingText", text), ("meshRenderer", Renderers()));
        spot.ParkHitBox = HitBoxes(go.transform);
        foreach (var box in spot.ParkHitBox) box.gameObject.SendMessage("OnTriggerEnter", car);

        Stay(spot, car, 2.5f);
        Assert.Equal(Color.green, spotMaterial.GetColor("_Color"));
        Assert.NotEqual(MissionObjectiveState.Complete, spot.ObjectiveState);
        spot.gameObject.SendMessage("OnTriggerExit", car);
        // One second of frames with no stay messages does not complete the spot.
        Host.Frames(10, 0.1f);
        Assert.NotEqual(MissionObjectiveState.Complete, spot.ObjectiveState);
        // The same 2.5 s plus 1 s timing as ParkingObjective holds here, with ParkTimer doing the
        // counting.
        Stay(spot, car, 2.5f);
        Assert.NotEqual(MissionObjectiveState.Complete, spot.ObjectiveState);
        Stay(spot, car, 1f);
        Assert.Equal(MissionObjectiveState.Complete, spot.ObjectiveState);
    }
}
