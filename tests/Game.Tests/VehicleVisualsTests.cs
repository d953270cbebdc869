/*
 * Tests for the visual vehicle components: a wheel mesh that follows its collider, self-righting,
 * car effects, track scrolling and wheel spinning. Each test builds its own GameObjects, wires the
 * component's fields, advances time with Host.Frame or Host.Frames, and then asserts on
 * transforms, rigidbody velocity, effect counts or material values. The Effect helper leaves its
 * object inactive while a private field is set through Host.Set and activates it afterwards. The
 * two CarEffects tests follow the same pattern for the car object.
 */
using System.Collections.Generic;
using Stubs;
using WelbeVel.Effects.Impl;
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

        // The wheel ends 0.3 below the suspension reference (1.2 - 0.9) and is tilted 30 degrees
        // about x, which gives both the travel and the rotation a value the asserts can check.
        wheel.transform.position = new Vector3(0, 0.9f, 0);
        wheel.transform.rotation = Quaternion.Euler(30, 0, 0);
        Host.Frame();

        // The mesh starts at local y 0.5, so a 0.3 drop leaves 0.2, and its x of 1 must not move.
        Assert.Equal(0.5f - 0.3f, mesh.transform.localPosition.y, 3);
        Assert.Equal(1f, mesh.transform.localPosition.x, 3);
        // Forward and up are both compared, so the mesh has to match the wheel's whole
        // orientation, not just one axis.
        Assert.True((wheel.transform.forward - mesh.transform.forward).magnitude < 0.001f);
        Assert.True((wheel.transform.up - mesh.transform.up).magnitude < 0.001f);
    }

    [Fact]
    public void SelfRighting_PushesUpAVehicleRolledBeyondFortyDegrees()
    {
        var truck = new GameObject("Truck");
        var body = truck.AddComponent<Rigidbody>();
        truck.AddComponent<SelfRighting>();
        // A 30 degree roll is under the forty degree limit, so two frames must leave the body at
        // rest.
        truck.transform.rotation = Quaternion.Euler(0, 0, 30);
        Host.Frames(2, 0.02f);
        Assert.Equal(Vector3.zero, body.velocity);

        truck.transform.rotation = Quaternion.Euler(0, 0, 65);
        Host.Frame(0.02f);
        // At 65 degrees one 0.02 s frame gives an upward velocity of 2.5 × 0.02 = 0.05.
        Assert.Equal(new Vector3(0, 2.5f * 0.02f, 0), body.velocity);
    }

    /// <summary>
    /// Builds one EffectHandler with its ParticleSystem and Effect. The handler's private _effectGO
    /// is set while the object is inactive, and only then is the object activated.
    /// </summary>
    private static EffectHandler Effect(string name)
    {
        var effect = new GameObject(name);
        effect.SetActive(false);
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<Effect>();
        var handler = effect.AddComponent<EffectHandler>();
        Host.Set(handler, "_effectGO", effect);
        effect.SetActive(true);
        return handler;
    }

    [Fact]
    public void CarEffects_PlaysPausesAndStopsEachEffectTypeCountingTheAliveOnes()
    {
        var car = new GameObject("Car");
        // The car stays inactive until the private effect fields are set. Activation happens after
        // that.
        car.SetActive(false);
        var effects = car.AddComponent<CarEffects>();
        Host.Set(effects, "_collisionHit", Effect("Hit"));
        Host.Set(effects, "_exhaustSmokes", new EffectHandlerBase[] { Effect("SmokeLeft"), Effect("SmokeRight") });
        car.SetActive(true);

        // Exhaust smoke has two handlers, so playing that type counts two alive. Collision hit is
        // not played and must report not playing.
        effects.Play(CarEffects.EffectType.ExhaustSmoke);
        Assert.True(effects.IsPlaying(CarEffects.EffectType.ExhaustSmoke));
        Assert.Equal(2, effects.GetCountAlive(CarEffects.EffectType.ExhaustSmoke));
        Assert.False(effects.IsPlaying(CarEffects.EffectType.CollisionHit));

        effects.Play(CarEffects.EffectType.CollisionHit, new Vector3(1, 2, 3));
        Assert.Equal(1, effects.GetCountAlive(CarEffects.EffectType.CollisionHit));
        // Pausing drops the smoke's alive count from 2 to 0.
        effects.Pause(CarEffects.EffectType.ExhaustSmoke);
        Assert.Equal(0, effects.GetCountAlive(CarEffects.EffectType.ExhaustSmoke));
        effects.Stop(CarEffects.EffectType.CollisionHit);
        Assert.False(effects.IsPlaying(CarEffects.EffectType.CollisionHit));
    }

    [Fact]
    public void CarEffects_RegistersHitsByTypeAndEachExhaustSmokeFromIdThirteen()
    {
        var car = new GameObject("Car");
        car.SetActive(false);
        var effects = car.AddComponent<CarEffects>();
        var critical = Effect("Critical");
        var smoke = Effect("SmokeRight");
        Host.Set(effects, "_collisionCriticalHit", critical);
        Host.Set(effects, "_exhaustSmokes", new EffectHandlerBase[] { Effect("SmokeLeft"), smoke });
        car.SetActive(true);

        // The critical hit gets ID 1. The test name says exhaust smokes are numbered from 13, so
        // the first smoke is 13 and the second 14.
        Assert.Equal(1, critical.ID);
        Assert.Equal(14, smoke.ID);
        // Playing by ID 14 starts only the right smoke, so one of the two counts as alive.
        effects.Play(14);
        Assert.Equal(1, effects.GetCountAlive(CarEffects.EffectType.ExhaustSmoke));
        // No handler was assigned for CollisionLooping, so looking up that type throws
        // KeyNotFoundException instead of returning 0.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => effects.GetCountAlive(CarEffects.EffectType.CollisionLooping));
    }

    [Fact]
    public void TrackMovement_ScrollsTheTracksWithSpeedAndBlendsInSandOnSand()
    {
        var dozer = new GameObject("Bulldozer");
        var body = dozer.AddComponent<Rigidbody>();
        var wheel = new GameObject("Wheel").AddComponent<Wheel>();
        wheel.transform.SetParent(dozer.transform);
        var track = new GameObject("Track");
        track.transform.SetParent(dozer.transform);
        var renderer = track.AddComponent<MeshRenderer>();
        // The starting offset (0.25, 0.5) makes the scrolled x visible and shows whether y is left
        // alone.
        renderer.sharedMaterial = new Material { mainTextureOffset = new Vector2(0.25f, 0.5f) };
        var movement = track.AddComponent<TrackMovement>();
        movement.mr = new[] { renderer };
        movement.wheels = new[] { wheel };
        movement.sandPickupMaterial = new PhysicMaterial();
        movement.sandPickupSpeed = 0.5f;

        body.velocity = new Vector3(0, 0, 2);
        Host.Frames(5, 0.1f);
        // After 0.5 s at speed 2 the x offset reads -1, y stays 0.5, and the blend is still 0
        // because the wheel is not on sand.
        Assert.Equal(new Vector2(-1f, 0.5f), renderer.material.mainTextureOffset);
        Assert.Equal(0f, renderer.material.GetFloat("_Blend"));

        wheel.physicMaterial = movement.sandPickupMaterial;
        Host.Frames(5, 0.1f);
        // On sand the blend climbs 0.1 per 0.1 s frame, so 5 frames give 0.5. Ten more would give
        // 1.5, but the value reads 1.
        Assert.Equal(0.5f, renderer.material.GetFloat("_Blend"), 3);
        Host.Frames(10, 0.1f);
        Assert.Equal(1f, renderer.material.GetFloat("_Blend"), 3);
        wheel.physicMaterial = new PhysicMaterial();
        Host.Frame(0.1f);
        // Leaving sand lowers the blend by the same 0.1 per frame, so it goes from 1 to 0.9.
        Assert.Equal(0.9f, renderer.material.GetFloat("_Blend"), 3);

        body.velocity = new Vector3(0, 0, -2);
        Host.Frame(0.1f);
        // Reversing at speed 2 off sand keeps lowering it, to 0.8. Back on sand it rises again to
        // 0.9, so driving direction does not stop the pickup.
        Assert.Equal(0.8f, renderer.material.GetFloat("_Blend"), 3);
        wheel.physicMaterial = movement.sandPickupMaterial;
        Host.Frame(0.1f);
        Assert.Equal(0.9f, renderer.material.GetFloat("_Blend"), 3);
    }

    [Fact]
    public void WheelSpinner_SpinsTheWheelsItFindsAfterHalfASecondAtTheFollowersSpeed()
    {
        var car = new GameObject("Car");
        var follow = car.AddComponent<CurvyLineFollow>();
        follow.Acceleration = 6;
        var body = new GameObject("Body");
        body.transform.SetParent(car.transform);
        var wheel = new GameObject("FrontWheel");
        wheel.transform.SetParent(body.transform);
        var hub = new GameObject("Hub");
        hub.transform.SetParent(car.transform);
        car.AddComponent<WheelSpinner>().wheels = new List<Transform>();
        Host.Frame(0.05f);
        follow.Accelerate();

        // Eight 0.05 s frames after Accelerate are 0.4 s, which is under half a second, so the
        // wheel has not turned yet.
        Host.Frames(8, 0.05f);
        Assert.Equal(Quaternion.identity, wheel.transform.localRotation);
        // Four more frames bring the total to 0.6 s, past the half-second wait, so the wheel has
        // started to spin.
        Host.Frames(4, 0.05f);
        var spun = wheel.transform.localEulerAngles.x;
        Assert.True(spun > 1f);
        Host.Frame(0.05f);
        // At this speed one more 0.05 s frame adds exactly 6 degrees about x.
        Assert.Equal(spun + 6f, wheel.transform.localEulerAngles.x, 3);
        Assert.Equal(Quaternion.identity, hub.transform.localRotation);
    }
}
