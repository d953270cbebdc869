using System.Reflection;
using Stubs;
using UnityStandardAssets.CrossPlatformInput;
using WelbeVel.Events.Impl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from a clean engine stand-in, a new event bus, no virtual input
/// held, no item database read, no progress save loaded and no mission chosen.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        typeof(EventSystem).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (var field in typeof(CrossPlatformInputManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            ((System.Collections.IDictionary)field.GetValue(null)).Clear();
        }
        typeof(VehicleControllerEvents).GetField("OnToggleArcadeControls", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        WelbeVel.ItemEditor.ResourceDatabase.Unload();
        ForgetProgress();
        typeof(MissionInfoHandler).GetField("_currentMissionData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(MissionInfoHandler).GetField("_currentMissionDataIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    }

    /// <summary>Forgets the progress held in memory, as a restart of the game would.</summary>
    protected static void ForgetProgress()
    {
        typeof(SaveSystem).GetField("_saveFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SaveSystem).GetField("_isInstantiated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }
}
