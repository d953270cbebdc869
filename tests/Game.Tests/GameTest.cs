using System.Reflection;
using Stubs;
using WelbeVel.Events.Impl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from a clean engine stand-in and a new event bus.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        typeof(EventSystem).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
