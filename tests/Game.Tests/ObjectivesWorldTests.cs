using System.Linq;
using Stubs;
using TheKnightsOfUnity.LineRendererPro;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;
using Xunit;

/// <summary>
/// The objectives placed in the world: parking, dumping, cement, crane, digging, bulldozing,
/// pallets, transport, terrain editing and the navigation line.
/// </summary>
public class ObjectivesWorldTests : GameTest
{
    [Fact]
    public void LineNav_DrawsTheStraightPathFromThePlayerToTheTargetAndMovesThePointer()
    {
        var player = new GameObject("Player").transform;
        player.position = new Vector3(1, 0, 2);
        var target = new GameObject("Target").transform;
        target.position = new Vector3(40, 0, 50);
        var pointer = new GameObject("Pointer");
        pointer.SetActive(false);

        var go = new GameObject("LineNav");
        go.AddComponent<Seeker>();
        var nav = go.AddComponent<LineNav>();
        nav.AutoBetweenGO = true;
        nav.From = player;
        nav.TargetPoint = target;
        nav.Pointer = pointer;
        nav.Offset = new Vector3(0, 0.5f, 0);
        nav.LineColor = Color.white;
        Host.Frame();

        var line = go.GetComponent<LineRendererPro>();
        Assert.Equal(new[] { new Vector3(1, 0.5f, 2), new Vector3(40, 0.5f, 50) }, line.linePoints.Select(p => p.position));
        Assert.Equal(new[] { 0.5f, 1f }, line.linePoints.Select(p => p.color.r));
        Assert.True(pointer.activeSelf);
        Assert.Equal(target.position, pointer.transform.position);

        player.position = new Vector3(30, 0, 50);
        Host.Frames(20);
        Assert.Equal(new Vector3(30, 0.5f, 50), line.linePoints[0].position);
    }

    [Fact]
    public void TestTerrainDeforamtion_SlidersMoveTheObjectAcrossTheGround()
    {
        var go = new GameObject("Brush");
        go.transform.localPosition = new Vector3(0, 3, 0);
        var vert = go.AddComponent<Slider>();
        var horiz = new GameObject("Horizontal").AddComponent<Slider>();
        vert.maxValue = horiz.maxValue = 100;
        var test = go.AddComponent<TestTerrainDeforamtion>();
        test.vertSlider = vert;
        test.horizSlider = horiz;

        horiz.value = 20;
        vert.value = 70;
        Host.Frame();
        Assert.Equal(new Vector3(20, 3, 70), go.transform.localPosition);
    }
}
