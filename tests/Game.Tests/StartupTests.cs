/*
 * Covers start-up and shared infrastructure. Initialization fills a slider over a logo phase and
 * then while build scene 1 loads, and LoadLevel switches scenes by name. FrameRateHandler sets
 * Application.targetFrameRate when enabled. EventController-based components raise and hear events
 * through one shared system, gated by their private _isListen and _isRaising flags. StateMachine
 * calls its owner's Begin_, Update_ and End_ methods named after each state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using Xunit;

public class StartupTests : GameTest
{
    [Fact]
    public void Boot_FillsTheBarOverTheLogoThenLoadsSceneOne()
    {
        // Build index 0 is "Init" and index 1 is "Menu".
        Host.BuildScenes.AddRange(new[] { "Init", "Menu" });
        var analytics = new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        var boot = new GameObject("Initialization");
        var slider = boot.AddComponent<Slider>();
        var initialization = boot.AddComponent<Initialization>();
        initialization.logoTime = 2f;
        initialization.slider = slider;

        Host.Frames(10, 0.1f);
        // One second into a 2 s logoTime the bar is at 0.3. The logo phase fills the bar toward
        // 0.6 in proportion to time: 1/2 × 0.6 = 0.3.
        Assert.Equal(0.3f, slider.value, 3);
        Assert.Contains("Screen Game Started Up", analytics.Logged);

        var bar = new List<float>();
        // Runs at most 40 frames, and the active scene must remain "Init" until build index 1
        // takes over.
        for (int frame = 0; frame < 40 && SceneManager.GetActiveScene().buildIndex != 1; frame++)
        {
            Assert.Equal("Init", SceneManager.GetActiveScene().name);
            Host.Frame(0.1f);
            bar.Add((float)Math.Round(slider.value, 2));
        }
        // The bar never goes down.
        Assert.Equal(bar, bar.OrderBy(value => value));
        Assert.Contains(0.6f, bar);
        // The bar passes 0.6 and 0.6 + 0.5 × 0.4 = 0.8, so loading fills the last 0.4 of the bar.
        Assert.Contains(0.6f + 0.5f * 0.4f, bar);
        Assert.Equal(1f, slider.value);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // The boot object is destroyed once "Menu" is loaded. Unity's == reports a destroyed
        // object as null.
        Assert.True(boot == null);
    }

    [Fact]
    public void LoadLevel_LoadsMenuAndGameScenesByName()
    {
        Host.BuildScenes.AddRange(new[] { "Init", "Menu", "UISetup" });
        var loaded = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        var loadLevel = new GameObject("LoadLevel").AddComponent<LoadLevel>();

        loadLevel.LoadMainMenu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        new GameObject("LoadLevel").AddComponent<LoadLevel>().LoadGame();
        Assert.Equal("UISetup", SceneManager.GetActiveScene().name);
        // sceneLoaded fired for each scene in order, once per load.
        Assert.Equal(new[] { "Menu", "UISetup" }, loaded);
    }

    [Theory]
    [InlineData(FrameRateHandler.TargetFrameRate.Target_30, 30)]
    [InlineData(FrameRateHandler.TargetFrameRate.Target_60, 60)]
    public void FrameRateHandler_SetsTheTargetFrameRate(FrameRateHandler.TargetFrameRate target, int expected)
    {
        var go = new GameObject("FrameRate");
        // Kept inactive so that IsEnabled and Target are set before the handler is enabled.
        go.SetActive(false);
        var handler = go.AddComponent<FrameRateHandler>();
        handler.IsEnabled = true;
        handler.Target = target;

        go.SetActive(true);

        Assert.Equal(expected, Application.targetFrameRate);
    }

    [Fact]
    public void FrameRateHandler_LeavesTheRateAloneWhenNotEnabled()
    {
        new GameObject("FrameRate").AddComponent<FrameRateHandler>();

        // Without IsEnabled the rate keeps its default of −1.
        Assert.Equal(-1, Application.targetFrameRate);
    }

    public class PingEvent : BaseEvent
    {
    }

    public class PongEvent : PingEvent
    {
    }

    /// <summary>
    /// Makes EventController's protected raise, add and remove calls available to the tests, and
    /// stores each event it hears.
    /// </summary>
    public class BusUser : EventController
    {
        public readonly List<BaseEvent> Heard = new List<BaseEvent>();

        public void Raise(BaseEvent e) { RaiseEvent(e); }

        public void Listen() { AddListener<PingEvent>(OnPing); }

        public void StopListening() { RemoveListener<PingEvent>(OnPing); }

        private void OnPing(PingEvent e) { Heard.Add(e); }
    }

    private static BusUser NewBusUser(bool listen, bool raise)
    {
        var user = new GameObject("BusUser").AddComponent<BusUser>();
        Host.Set(user, "_isListen", listen);
        Host.Set(user, "_isRaising", raise);
        return user;
    }

    [Fact]
    public void EventBus_ControllersRaiseAndListenThroughTheSharedSystem()
    {
        var raiser = NewBusUser(false, true);
        var listener = NewBusUser(true, false);
        listener.Listen();
        // Registering the same listener twice still delivers each event once.
        listener.Listen();

        var ping = new PingEvent();
        raiser.Raise(ping);
        raiser.Raise(new PongEvent());

        // PongEvent derives from PingEvent but is not delivered to a PingEvent listener.
        Assert.Equal(new BaseEvent[] { ping }, listener.Heard);

        listener.StopListening();
        raiser.Raise(new PingEvent());
        // After the listener is removed, the later PingEvent is not heard.
        Assert.Single(listener.Heard);
    }

    [Fact]
    public void EventBus_FlagsGateRaisingAndListening()
    {
        var mute = NewBusUser(true, false);
        var deaf = NewBusUser(false, true);
        // deaf has a listener registered, but with _isListen false it hears nothing, not even its
        // own raise, which its _isRaising flag allows.
        deaf.Listen();

        mute.Raise(new PingEvent());
        deaf.Raise(new PingEvent());

        Assert.Empty(mute.Heard);
        Assert.Empty(deaf.Heard);
    }

    public enum Phase
    {
        First, Second,
    }

    public class PhaseOwner
    {
        /// <summary>
        /// Records the order in which the machine calls the owner's methods. The methods are
        /// private, so the lookup reaches non-public methods.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        void Begin_First() { Calls.Add("Begin_First"); }
        void Update_First() { Calls.Add("Update_First"); }
        void End_First() { Calls.Add("End_First"); }
        void Begin_Second() { Calls.Add("Begin_Second"); }
    }

    [Fact]
    public void StateMachine_CallsBeginUpdateAndEndOnItsOwner()
    {
        var owner = new PhaseOwner();
        var machine = new StateMachine<Phase>(owner);
        machine.SetState(Phase.First);
        machine.Update();
        // Setting the current state again calls nothing.
        machine.SetState(Phase.First);
        machine.SetState(Phase.Second);
        // Phase.Second has no Update_Second, and the Update call adds nothing without failing.
        machine.Update();

        Assert.Equal(new[] { "Begin_First", "Update_First", "End_First", "Begin_Second" }, owner.Calls);
        // oldState keeps the state that was left.
        Assert.Equal(Phase.First, machine.oldState);

        var other = new PhaseOwner();
        var copy = new WelbeVel.StateMachine<Phase>(other);
        // Here no Update call is made, yet the list is the same. So SetState with true as its
        // second argument also runs Update_First.
        copy.SetState(Phase.First, true);
        copy.SetState(Phase.Second);

        Assert.Equal(new[] { "Begin_First", "Update_First", "End_First", "Begin_Second" }, other.Calls);
    }
}
