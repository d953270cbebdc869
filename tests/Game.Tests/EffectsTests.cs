/*
 * Checks effect playback by numeric id: EffectsHandler maps each id to one handler and forwards
 * Play, Pause, Stop, IsPlaying and CountAlive to it. A plain EffectHandler drives a single scene
 * effect. A PoolableEffectHandler takes a pooled item for each Play and returns it after Stop once
 * its particles end. GlobalEffectsHandler gives ids to its VFXPrefabs, and VFXOnDestroy plays an
 * explosion where its object was destroyed. The builders set private fields with Host.Set while an
 * object is inactive, then activate it so its setup runs with those fields in place.
 */
using Stubs;
using UnityEngine;
using WelbeVel.Effects.Impl;
using WelbeVel.Pool.Impl;
using Xunit;

public class EffectsTests : GameTest
{
    /// <summary>A scene object with an EffectHandler driving the Effect and particles on it.</summary>
    private static EffectHandler Sparks(string name)
    {
        var sparks = new GameObject(name);
        // The object stays inactive while _effectGO is set, so the handler's activation sees it.
        sparks.SetActive(false);
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<Effect>();
        var handler = sparks.AddComponent<EffectHandler>();
        Host.Set(handler, "_effectGO", sparks);
        sparks.SetActive(true);
        return handler;
    }

    /// <summary>A PoolableEffectHandler with its pool, and a disabled prefab with particles.</summary>
    private static PoolableEffectHandler Dust(bool resizable)
    {
        var prefab = new GameObject("Dust");
        prefab.SetActive(false);
        prefab.AddComponent<ParticleSystem>();
        var effect = prefab.AddComponent<PoolableEffect>();
        var holder = new GameObject("DustHandler");
        holder.SetActive(false);
        var pool = holder.AddComponent<ComponentPool>();
        var handler = holder.AddComponent<PoolableEffectHandler>();
        Host.Set(handler, "_pool", pool);
        Host.Set(handler, "_prefab", effect);
        // The pool holds two items; with _resizable false, a Play past two takes an item the
        // handler does not count.
        Host.Set(handler, "_capacity", 2);
        Host.Set(handler, "_resizable", resizable);
        holder.SetActive(true);
        return handler;
    }

    [Fact]
    public void EffectsHandler_PlaysPausesAndStopsASingleEffectById()
    {
        var effects = new GameObject("Effects").AddComponent<EffectsHandler>();
        EffectHandler handler = Sparks("Sparks");
        var particles = handler.GetComponent<ParticleSystem>();
        effects.Add(7, handler);

        effects.Play(7, new Vector3(4, 0, 2));
        // Play assigns the id to the handler and moves it to the given position.
        Assert.Equal(7, handler.ID);
        Assert.True(effects.IsPlaying(7));
        Assert.Equal(1, effects.CountAlive(7));
        Assert.True(particles.isPlaying);
        Assert.Equal(new Vector3(4, 0, 2), handler.transform.position);

        effects.Pause(7);
        Assert.False(effects.IsPlaying(7));
        Assert.False(particles.isPlaying);
        // Pause stops playing but keeps the particles alive, so CountAlive is expected to drop
        // only after Stop.
        Assert.True(particles.IsAlive());

        effects.Play(7);
        effects.Stop(7);
        Assert.False(effects.IsPlaying(7));
        Assert.Equal(0, effects.CountAlive(7));
        Assert.False(particles.IsAlive());
    }

    [Fact]
    public void EffectsHandler_IgnoresUnknownIdsAndKeepsTheFirstHandlerOfAnId()
    {
        var effects = new GameObject("Effects").AddComponent<EffectsHandler>();
        EffectHandler first = Sparks("First");
        EffectHandler second = Sparks("Second");
        effects.Add(1, first);
        // The second Add with id 1 is ignored: only the first handler plays and the collection
        // keeps one entry.
        effects.Add(1, second);

        // Play on id 2, which was never added, plays nothing.
        effects.Play(2);
        effects.Play(1);

        Assert.False(effects.IsPlaying(2));
        Assert.True(first.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(second.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, effects.Collection.Count);
    }

    [Fact]
    public void PoolableEffectHandler_PlaysAPooledEffectPerPlayThatReturnsWhenItsParticlesEnd()
    {
        var effects = new GameObject("Effects").AddComponent<EffectsHandler>();
        PoolableEffectHandler handler = Dust(false);
        var pool = handler.GetComponent<ComponentPool>();
        effects.Add(3, handler);

        effects.Play(3, new Vector3(1, 0, 0));
        effects.Play(3, new Vector3(2, 0, 0), Quaternion.Euler(0, 45, 0));
        // Each Play takes its own pooled item, placed at its own position and rotation; the frame
        // runs before the counts are read.
        Host.Frame();

        Assert.True(effects.IsPlaying(3));
        Assert.Equal(2, effects.CountAlive(3));
        Assert.Equal(0, pool.Count);
        var played = pool.GetComponentsInChildren<PoolableEffect>();
        Assert.Equal(new Vector3(1, 0, 0), played[0].transform.position);
        Assert.Equal(new Vector3(2, 0, 0), played[1].transform.position);
        // The check uses == because Unity's Quaternion equality allows tiny floating-point
        // differences, unlike Assert.Equal.
        Assert.True(Quaternion.Euler(0, 45, 0) == played[1].transform.rotation);

        // The fixed pool is empty: a third Play takes a bare item, which is not counted.
        effects.Play(3);
        Assert.True(effects.IsPlaying(3));
        Assert.Equal(2, effects.CountAlive(3));

        // Paused particles are still alive, so the effects stay out of the pool.
        effects.Pause(3);
        Host.Frame();
        Assert.Equal(2, effects.CountAlive(3));
        Assert.Equal(0, pool.Count);

        effects.Stop(3);
        Host.Frame();
        Assert.False(effects.IsPlaying(3));
        Assert.Equal(0, effects.CountAlive(3));
        Assert.Equal(2, pool.Count);
        // The pool counts two returned items, yet none are found. The other test shows returned
        // items stay children of the pool, so they must be inactive, and GetComponentsInChildren
        // skips inactive children by default.
        Assert.Empty(pool.GetComponentsInChildren<PoolableEffect>());
    }

    [Fact]
    public void PoolableEffectHandler_ReusesTheReturnedEffectsAndGrowsAResizablePool()
    {
        var effects = new GameObject("Effects").AddComponent<EffectsHandler>();
        PoolableEffectHandler handler = Dust(true);
        var pool = handler.GetComponent<ComponentPool>();
        effects.Add(1, handler);

        effects.Play(1);
        effects.Play(1);
        effects.Play(1);
        Host.Frame();
        Assert.Equal(3, effects.CountAlive(1));
        // A resizable pool grows to a third item, which counts as alive, and the pool's transform
        // holds all three.
        Assert.Equal(3, pool.transform.childCount);

        effects.Stop(1);
        Host.Frame();
        effects.Play(1);
        Host.Frame();
        // After Stop returns the three, one Play reuses an item: two stay in the pool and no
        // fourth child is made.
        Assert.Equal(1, effects.CountAlive(1));
        Assert.Equal(2, pool.Count);
        Assert.Equal(3, pool.transform.childCount);
    }

    [Fact]
    public void GlobalEffects_VFXOnDestroyPlaysTheExplosionWhereItsObjectWasDestroyed()
    {
        EffectHandler smoke = Sparks("Smoke");
        EffectHandler explosion = Sparks("Explosion");
        var global = new GameObject("GlobalEffects").AddComponent<GlobalEffectsHandler>();
        // Smoke gets id 1 and Explosion id 3, by array position counted from 1; the Empty object,
        // with no effect on it, gives 0.
        global.VFXPrefabs = new[] { smoke.gameObject, new GameObject("Empty"), explosion.gameObject };
        var player = new GameObject("Truck");
        player.tag = "Player";
        // When WithRotation is set, the explosion takes this Player-tagged object's rotation, not
        // the crate's.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();

        Assert.Same(global, GlobalEffectsHandler.Instance);
        Assert.Equal(1, global.GetId("Smoke"));
        Assert.Equal(3, global.GetId("Explosion"));
        Assert.Equal(0, global.GetId("Empty"));

        var crate = new GameObject("Crate");
        crate.transform.position = new Vector3(5, 0, 1);
        crate.AddComponent<VFXOnDestroy>().WithRotation = true;
        Object.Destroy(crate);
        // Destroying the crate plays only Explosion, at the crate's position, by the next frame.
        Host.Frame();

        Assert.True(explosion.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(smoke.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new Vector3(5, 0, 1), explosion.transform.position);
        Assert.True(Quaternion.Euler(0, 90, 0) == explosion.transform.rotation);
    }

    [Fact]
    public void GlobalEffects_VFXOnDestroyKeepsTheEffectsRotationWithoutWithRotation()
    {
        EffectHandler explosion = Sparks("Explosion");
        // Without WithRotation, the explosion keeps this 30 degree rotation and only its position
        // changes.
        explosion.transform.rotation = Quaternion.Euler(0, 30, 0);
        var global = new GameObject("GlobalEffects").AddComponent<GlobalEffectsHandler>();
        global.VFXPrefabs = new[] { explosion.gameObject };
        new GameObject("Truck").tag = "Player";
        var barrel = new GameObject("Barrel");
        barrel.transform.position = new Vector3(0, 1, 0);
        barrel.AddComponent<VFXOnDestroy>();
        Host.Frame();

        Object.Destroy(barrel);
        Host.Frame();

        // Explosion is the only entry here, so its id is 1.
        Assert.True(global.IsPlaying(1));
        Assert.Equal(new Vector3(0, 1, 0), explosion.transform.position);
        Assert.True(Quaternion.Euler(0, 30, 0) == explosion.transform.rotation);
    }
}
