/*
 * Tests CarSplineSpawner, which clones the Car template onto a spline once a RadiusCollider
 * trigger reports the player within range. Spawner lays control points at (0,0,0), (10,0,0) and
 * (10,0,10), puts the start point at (5,0,1) and the player at x = 150, and spawns every second.
 * Further tests check what happens when a car reaches the end of an open spline and how it keeps
 * going round a closed one.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using Stubs;
using UnityEngine;
using Xunit;

public class SplineTrafficTests : GameTest
{
    private static CarSplineSpawner Spawner(bool closed, float speed, int maxSpawn)
    {
        var spline = new GameObject("Road").AddComponent<CurvySpline>();
        // Closed decides whether cars wrap around the spline or reach an end.
        spline.Closed = closed;
        foreach (var point in new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10) })
        {
            var node = new GameObject("CP");
            node.transform.SetParent(spline.transform);
            node.transform.position = point;
        }
        var car = new GameObject("Car");
        car.AddComponent<SplineController>().Speed = speed;
        var start = new GameObject("Start");
        start.transform.position = new Vector3(5, 0, 1);

        var spawner = new GameObject("Spawner").AddComponent<CarSplineSpawner>();
        spawner.Spline = spline;
        spawner.Car = car;
        spawner.StartPoint = start.transform;
        spawner.SpawnInterval = 1;
        spawner.MaxSpawn = maxSpawn;
        var player = new GameObject("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(150, 0, 0);
        return spawner;
    }

    private static void PlayerRadius(CarSplineSpawner spawner)
    {
        var radius = new GameObject("Radius");
        radius.tag = "RadiusCollider";
        // A stay message from a collider tagged RadiusCollider is what lets the spawner start.
        spawner.gameObject.SendMessage("OnTriggerStay", radius.AddComponent<Collider>());
    }

    private static SplineController[] Cars()
    {
        // The Car template has no spline, so only spawned controllers pass this filter.
        return Object.FindObjectsOfType<SplineController>().Where(car => car.Spline != null).ToArray();
    }

    [Fact]
    public void CarSplineSpawner_SpawnsCarsOnTheSplineWhileThePlayerIsInRange()
    {
        var spawner = Spawner(false, 1, -1);
        // Three seconds without the radius trigger spawn nothing.
        Host.Frames(30, 0.1f);
        Assert.Empty(Cars());

        PlayerRadius(spawner);
        Host.Frames(2, 0.1f);
        var car = Assert.Single(Cars());
        // The start point (5,0,1) lies nearest (5,0,0) on the first 10-unit leg, so the car starts
        // at Position 5.
        Assert.Equal(5f, car.Position, 3);
        Host.Frame(0.1f);
        // One 0.1 s frame at speed 1 moves the car to x = 5.1.
        Assert.Equal(new Vector3(5.1f, 0, 0), car.transform.position);

        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(50, 0, 0);
        PlayerRadius(spawner);
        Host.Frames(30, 0.1f);
        // After the player moves to x = 50 and the radius trigger is sent again, three more
        // seconds at a one-second interval still leave only the first car.
        Assert.Same(car, Assert.Single(Cars()));
    }

    [Fact]
    public void DebtCollector_PoolsACarAtTheEndOfAnOpenSplineForTheNextSpawn()
    {
        PlayerRadius(Spawner(false, 10, 1));
        Host.Frames(2, 0.1f);
        // Speed 10 and MaxSpawn 1.
        var first = Assert.Single(Cars());

        Host.Frames(20, 0.1f);
        Assert.Same(first, Assert.Single(Cars()));
        // From Position 5 at 10 units per second, two more seconds would carry the car past the
        // end of the open spline. It is the same car that is back between 5 and 10, so it was
        // taken back at the end and reused for the next spawn from the start point.
        Assert.InRange(first.Position, 5f, 10f);
    }

    [Fact]
    public void CarSplineSpawner_KeepsCarsGoingRoundAClosedSpline()
    {
        PlayerRadius(Spawner(true, 10, 1));
        Host.Frames(2, 0.1f);
        var first = Assert.Single(Cars());

        Host.Frames(20, 0.1f);
        Assert.True(first.gameObject.activeSelf);
        // On the closed spline the car keeps moving instead of being taken back: 5 plus about 20
        // units leaves it between 20 and 30, still active.
        Assert.InRange(first.Position, 20f, 30f);
    }
}
