/*
 * Exercises ComponentPool with a prefab that carries PoolableItem. Instantiation fills the pool
 * with inactive clones parented under the pool, Pop hands one out active, and Push takes it back
 * inactive. Pop can also place the item or mark it to return by itself on Ready. Further tests
 * cover a pool that runs empty, a capacity of zero, a second Instantiation call and destroying the
 * pool.
 */
using Stubs;
using UnityEngine;
using WelbeVel.Pool.Api;
using WelbeVel.Pool.Impl;
using Xunit;

public class PoolTests : GameTest
{
    private static GameObject Prefab()
    {
        var prefab = new GameObject("Crate");
        prefab.AddComponent<PoolableItem>();
        return prefab;
    }

    [Fact]
    public void ComponentPool_MakesDisabledCopiesPopsOneInPlaceAndTakesItBack()
    {
        var pool = new GameObject("Pool").AddComponent<ComponentPool>();
        // The prefab's IPoolableItem, a capacity of 3 and a non-resizable pool.
        pool.Instantiation(Prefab().GetComponent<IPoolableItem>(), 3, false);

        Assert.Equal(3, pool.Count);
        Assert.Equal(3, pool.transform.childCount);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Crate(Clone)", pool.transform.GetChild(i).name);
            Assert.False(pool.transform.GetChild(i).gameObject.activeSelf);
        }

        // The popped item stays a child of the pool and is moved to the given position and
        // rotation.
        IPoolableItem item = pool.Pop(new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0));
        Assert.Equal(2, pool.Count);
        Assert.True(item.GameObject.activeSelf);
        Assert.Same(pool.transform, item.Transform.parent);
        Assert.Equal(new Vector3(1, 2, 3), item.Transform.position);
        // Unity's Quaternion == compares within a small tolerance, so float noise from Euler does
        // not fail the check.
        Assert.True(Quaternion.Euler(0, 90, 0) == item.Transform.rotation);

        pool.Push(item);
        Assert.Equal(3, pool.Count);
        Assert.False(item.GameObject.activeSelf);
    }

    [Fact]
    public void ComponentPool_AnAutomaticItemGoesBackByItselfWhenReady()
    {
        var pool = new GameObject("Pool").AddComponent<ComponentPool>();
        pool.Instantiation(Prefab().GetComponent<IPoolableItem>(), 2, false);
        // Pop(true) marks the item to go back by itself when Ready is called.
        var item = (PoolableItem)pool.Pop(true);
        int countWhenReady = -1;
        item.OnReady += () => countWhenReady = pool.Count;

        item.Ready();

        // Inside the OnReady listener the count is already back to 2, so the item is pushed before
        // that listener runs.
        Assert.Equal(2, countWhenReady);
        Assert.False(item.gameObject.activeSelf);

        // Taken back, it no longer knows the pool: popped by hand it stays out when ready.
        var manual = (PoolableItem)pool.Pop();
        var other = (PoolableItem)pool.Pop();
        manual.Ready();
        other.Ready();
        // Neither Ready call returned its item, so the pool stays empty and the item popped by
        // hand is still active.
        Assert.Equal(0, pool.Count);
        Assert.True(manual.gameObject.activeSelf);
    }

    [Fact]
    public void ComponentPool_AResizablePoolGrowsWhenEmptyAFixedOneDoesNot()
    {
        var resizable = new GameObject("Resizable").AddComponent<ComponentPool>();
        // With capacity 1 and the resizable flag set, the second Pop has to create a new clone.
        resizable.Instantiation(Prefab().GetComponent<IPoolableItem>(), 1, true);
        resizable.Pop();
        IPoolableItem grown = resizable.Pop();

        Assert.Equal("Crate(Clone)", grown.GameObject.name);
        Assert.Same(resizable.transform, grown.Transform.parent);
        resizable.Push(grown);
        // Pushing the grown clone back leaves a count of 1, because the first popped item is still
        // out.
        Assert.Equal(1, resizable.Count);

        var fixedSize = new GameObject("Fixed").AddComponent<ComponentPool>();
        fixedSize.Instantiation(Prefab().GetComponent<IPoolableItem>(), 1, false);
        fixedSize.Pop();
        // An empty fixed pool still returns an item. That item is not named like a clone, has no
        // parent and adds no child, so the pool keeps one child and a count of 0.
        IPoolableItem spare = fixedSize.Pop();

        Assert.NotEqual("Crate(Clone)", spare.GameObject.name);
        Assert.Null(spare.Transform.parent);
        Assert.Equal(1, fixedSize.transform.childCount);
        Assert.Equal(0, fixedSize.Count);
    }

    [Fact]
    public void ComponentPool_CapacityOfZeroBecomesTwoAndANewInstantiationDropsTheIdleCopies()
    {
        var pool = new GameObject("Pool").AddComponent<ComponentPool>();
        // Asking for capacity 0 gives a pool of 2.
        pool.Instantiation(Prefab().GetComponent<IPoolableItem>(), 0, false);
        Assert.Equal(2, pool.Count);
        IPoolableItem popped = pool.Pop();

        // A second Instantiation call with a fourth argument of false. After one frame, the count
        // is 3 and there are 4 children: three new copies plus the popped one. The one idle copy
        // is gone, and the popped item survives.
        pool.Instantiation(Prefab().GetComponent<IPoolableItem>(), 3, false, false);
        Host.Frame();

        Assert.Equal(3, pool.Count);
        Assert.Equal(4, pool.transform.childCount);
        Assert.True(popped.GameObject != null);
    }

    [Fact]
    public void ComponentPool_DestroyingThePoolDestroysItsIdleItems()
    {
        var pool = new GameObject("Pool").AddComponent<ComponentPool>();
        // A call with five arguments. One item stays out and one is pushed back so that it is idle
        // when the pool is destroyed.
        pool.Instantiation(Prefab().GetComponent<IPoolableItem>(), 2, false, false, false);
        IPoolableItem popped = pool.Pop();
        IPoolableItem idle = pool.Pop();
        pool.Push(idle);

        Object.Destroy(pool.gameObject);
        // Unity's Destroy takes effect at the end of the frame, so a frame must run before the
        // check.
        Host.Frame();

        // Unity overloads == so that a destroyed object compares equal to null. The idle item went
        // with the pool, and the popped one outlived it.
        Assert.True(idle.GameObject == null);
        Assert.True(popped.GameObject != null);
    }
}
