/*
 * Runs missions end to end through the event bus: MissionManager, objectives, modifiers, stars,
 * timers, the HUD, mission saves and bonus missions. Each piece is built on an inactive object and
 * wired as the scene would have it before activation. OnBus sets the bus flags on every
 * EventController of an object, and BusProbe raises any event onto the bus and records the ones it
 * listens for. NewManager puts the manager, StarManager, MissionDataCollector and their event
 * components on one object and wires them. NewObjective does the same for an objective and its
 * ObjectiveEvents, so objectives and the manager meet through bus events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using WelbeVel.Scenes;
using Xunit;

public class MissionTests : GameTest
{
    public class TestObjective : MissionObjective
    {
        /// <summary>
        /// The description is fixed text; Complete and Valid expose the protected SetToComplete and
        /// Validate so each step of the flow can be driven directly.
        /// </summary>
        protected override void SetDescription() { _objectiveDescription = "Test"; }

        public void Complete() { SetToComplete(); }

        public bool Valid() { return Validate(); }
    }

    /// <summary>
    /// Raises any event onto the bus and records, in order, each event of the types it listens for.
    /// </summary>
    public class BusProbe : EventController
    {
        public readonly List<BaseEvent> Heard = new List<BaseEvent>();

        public void Raise(BaseEvent e) { RaiseEvent(e); }

        public void Listen<T>() where T : BaseEvent { AddListener<T>(e => Heard.Add(e)); }
    }

    private static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>Turns the bus flags of the object's event controllers on, as the scene has them.</summary>
    private static void OnBus(GameObject go)
    {
        foreach (var controller in go.GetComponents<EventController>())
        {
            // The flags are private and set by name; callers set them while the object is
            // inactive, so the controllers have them when they enable.
            Host.Set(controller, "_isListen", true);
            Host.Set(controller, "_isRaising", true);
        }
    }

    private static BusProbe NewProbe()
    {
        var go = Inactive("Probe");
        var probe = go.AddComponent<BusProbe>();
        OnBus(go);
        go.SetActive(true);
        return probe;
    }

    /// <summary>The mission's manager object with its inspector wiring.</summary>
    private static MissionManager NewManager(float waitTime = 20f)
    {
        var go = Inactive("MissionManager");
        var manager = go.AddComponent<MissionManager>();
        // MissionManagerEvents is fetched rather than added, so it comes with MissionManager.
        var events = go.GetComponent<MissionManagerEvents>();
        var stars = go.AddComponent<StarManager>();
        var starEvents = go.AddComponent<StarManagerEvents>();
        go.AddComponent<HudEvents>();
        var collector = go.AddComponent<MissionDataCollector>();
        OnBus(go);
        // WaitTime is how long the manager waits before starting without quest info; most tests
        // pass 0 to start at once, and one passes 1 to check the wait.
        manager.WaitTime = waitTime;
        manager.missionObjectives = new List<MissionObjective>();
        manager.globalObjectives = new List<MissionObjective>();
        // Manager output goes to its bus events and bus input comes back: objectives subscribe on
        // their initialize event, their state changes drive OnObjectiveComplete, quest info
        // completion starts the mission, and star events feed StarManager and the data collector.
        manager.MissionStart.AddListener(events.StartMission);
        manager.MissionComplete.AddListener(events.OnMissionComplete);
        events.OnObjectiveInitialize.AddListener(manager.SubscribeToManager);
        events.OnObjectiveStateChanged.AddListener(manager.OnObjectiveComplete);
        events.QuestInformationComplete.AddListener(manager.QuestInfoComplete);
        starEvents.StarFailed.AddListener(stars.OnStarFailed);
        starEvents.MissionComplete.AddListener(stars.OnMissionComplete);
        starEvents.MissionComplete.AddListener(collector.CollectAndSend);
        go.SetActive(true);
        return manager;
    }

    /// <summary>An objective wired to its ObjectiveEvents; setup adds what else sits on its object.</summary>
    private static T NewObjective<T>(string name, int order, bool global = false, Action<GameObject> setup = null) where T : MissionObjective
    {
        var go = Inactive(name);
        var objective = go.AddComponent<T>();
        // ObjectiveEvents and GlobalObjectiveEvents come with the objective; setup runs before
        // OnBus, so components it adds also get the bus flags.
        var events = go.GetComponent<ObjectiveEvents>();
        var globalEvents = go.GetComponent<GlobalObjectiveEvents>();
        if (setup != null) setup(go);
        OnBus(go);
        objective.objectiveOrder = order;
        // _globalObjective decides whether the manager files the objective under globalObjectives
        // or missionObjectives.
        Host.Set(objective, "_globalObjective", global);
        objective.OnObjectiveInitialized.AddListener(events.OnObjectiveInitialized);
        objective.OnObjectiveStateChanged.AddListener(events.OnObjectiveStateChanged);
        objective.BonusFailed.AddListener(events.OnBonusObjectiveFailed);
        go.SetActive(true);
        return objective;
    }

    /// <summary>The star binder beside an objective, with the relays from the bus to the StarManager.</summary>
    private static StarRewardBinder AddStarBinder(GameObject go, List<int> deactivated)
    {
        // A star the binder fails goes onto the bus through its events, and modifier or bonus
        // failures from the bus come back to the binder; each star index the counter deactivates
        // is added to the caller's list.
        var binder = go.AddComponent<StarRewardBinder>();
        var binderEvents = go.AddComponent<StarRewardBinderEvents>();
        var counter = go.AddComponent<StarCounterEvents>();
        binder.StarFailed.AddListener(binderEvents.OnStarFailed);
        binderEvents.ModifierFailed.AddListener(binder.OnStarFailed);
        binderEvents.BonusFailed.AddListener(binder.OnStarFailed);
        counter.OnDeactivateStar.AddListener(deactivated.Add);
        return binder;
    }

    private static MissionData Mission(int index)
    {
        // Choosing by index sets the current mission data that the manager and MissionSave read.
        MissionInfoHandler.SetCurrentMission(index);
        return MissionInfoHandler.CurrentMissionData;
    }

    [Fact]
    public void MissionFlow_ActivatesObjectivesInOrderAndEndsTheMissionOnce()
    {
        var mission = Mission(0);
        var manager = NewManager();
        var probe = NewProbe();
        probe.Listen<MissionStartEvent>();
        probe.Listen<MissionCompleteEvent>();
        var shown = new List<MissionComplete>();
        manager.GetComponent<HudEvents>().OnShowMissionCompleteScreen = new HudEvents.MissionCompleteScreenEvent();
        manager.GetComponent<HudEvents>().OnShowMissionCompleteScreen.AddListener(shown.Add);
        SaveSystem.Init();
        // MissionSave listens on the same event, so a shown result also unlocks the next mission
        // and records the stars.
        manager.GetComponent<HudEvents>().OnShowMissionCompleteScreen.AddListener(new GameObject("MissionSave").AddComponent<MissionSave>().OnMissionComplete);
        // The objectives are created out of order: missionObjectives keeps them in creation order,
        // second then first, while activation follows objectiveOrder.
        var second = NewObjective<TestObjective>("Second", 5);
        var first = NewObjective<TestObjective>("First", 2);
        var limit = NewObjective<GlobalTimeLimit>("Limit", 0, true);
        limit.timeLimitSeconds = 100f;
        int switches = 0;
        manager.ObjectiveSwitchSoundPlay.AddListener(() => switches++);

        Host.Frames(2);
        Assert.Equal(new MissionObjective[] { second, first }, manager.missionObjectives);
        Assert.Equal(new MissionObjective[] { limit }, manager.globalObjectives);
        Assert.Equal(MissionObjectiveState.Inactive, first.ObjectiveState);

        // The quest info event starts the mission: the lowest order, first, becomes active along
        // with the global limit, and the probe hears a single MissionStartEvent.
        probe.Raise(new OnMissionQuestInformationCompleteEvent());
        Host.Frame();
        Assert.Equal(MissionObjectiveState.Active, first.ObjectiveState);
        Assert.Equal(MissionObjectiveState.Inactive, second.ObjectiveState);
        Assert.Equal(MissionObjectiveState.Active, limit.ObjectiveState);
        Assert.IsType<MissionStartEvent>(Assert.Single(probe.Heard));

        // Completing the active objective activates the next order and plays the switch sound
        // once; the complete screen waits for the last objective.
        first.Complete();
        Assert.Equal(MissionObjectiveState.Active, second.ObjectiveState);
        Assert.Equal(1, switches);
        Assert.Empty(shown);

        // Completing the last objective completes the global objective too and raises
        // MissionCompleteEvent; with no star lost all three stars show, mission 1 unlocks and the
        // save counts 3 stars.
        second.Complete();
        Assert.Equal(MissionObjectiveState.Complete, limit.ObjectiveState);
        Assert.Equal(2, probe.Heard.Count);
        var result = Assert.Single(shown);
        Assert.Equal(mission.MissionName, result.Title);
        Assert.Equal(mission.FirstObjectiveDescription, result.Objective1Description);
        Assert.True(result.ShowObjective1Star && result.ShowObjective2Star && result.ShowObjective3Star);
        Assert.True(SaveSystem.GetMissionByIndex(1).IsUnlocked);
        Assert.Equal(3, SaveSystem.GetTotalStars());
    }

    [Fact]
    public void MissionFlow_StartsAfterWaitTimeWithoutQuestInfo()
    {
        NewManager(1f);
        var only = NewObjective<TestObjective>("Only", 1);

        // With WaitTime 1, thirty frames of 0.025 s make 0.75 s and the objective is still
        // inactive; twenty more reach 1.25 s and it is active.
        Host.Frames(30, 0.025f);
        Assert.Equal(MissionObjectiveState.Inactive, only.ObjectiveState);
        Host.Frames(20, 0.025f);
        Assert.Equal(MissionObjectiveState.Active, only.ObjectiveState);
    }

    [Fact]
    public void MissionFlow_SkipsGapsInTheOrder()
    {
        var manager = NewManager(0f);
        // Orders 7, 1 and 4: completing 1 activates 4 and not 7, so gaps between orders are
        // skipped.
        var objectives = new[] { NewObjective<TestObjective>("A", 7), NewObjective<TestObjective>("B", 1), NewObjective<TestObjective>("C", 4) };
        Host.Frames(3);
        // The manager is turned off and on again after the objectives have registered; the order
        // still holds afterwards.
        manager.gameObject.SetActive(false);
        manager.gameObject.SetActive(true);

        objectives[1].Complete();

        Assert.Equal(MissionObjectiveState.Active, objectives[2].ObjectiveState);
        Assert.Equal(MissionObjectiveState.Inactive, objectives[0].ObjectiveState);
    }

    [Fact]
    public void MissionFlow_RefusesTwoObjectivesWithOneOrder()
    {
        var manager = NewManager(0f);
        // Orders 2, 3 and 3: the first frame passes, and the next throws Exception because two
        // objectives share order 3.
        foreach (int order in new[] { 2, 3, 3 }) NewObjective<TestObjective>("Objective" + order, order);
        Host.Frame();

        Assert.Throws<Exception>(() => Host.Frame());
    }

    [Fact]
    public void Stars_FailingModifiersAndTheGlobalTimeLimitEachCostAStar()
    {
        var manager = NewManager(0f);
        var stars = manager.GetComponent<StarManager>();
        var deactivated = new List<int>();
        NoCollisionModifier noCollision = null;
        TimeLimitModifier timeLimit = null;
        StarRewardBinder binder = null;
        var drive = NewObjective<TestObjective>("Drive", 1, false, go =>
        {
            noCollision = go.AddComponent<NoCollisionModifier>();
            timeLimit = go.AddComponent<TimeLimitModifier>();
            binder = AddStarBinder(go, deactivated);
        });
        // The time modifier gets 2 s and the global limit 1.5 s, and the frames below are 0.25 s
        // each.
        Host.Set(timeLimit, "totalTimeSeconds", 2f);
        var limit = NewObjective<GlobalTimeLimit>("Limit", 0, true);
        limit.timeLimitSeconds = 1.5f;
        // Star 1 depends on the global limit, star 2 on no collision and star 3 on the time
        // modifier, so each failure costs the matching star and adds index 0, 1 or 2 to
        // deactivated.
        binder.Star1 = new BoolGateBase[] { limit };
        binder.Star2 = new BoolGateBase[] { noCollision };
        binder.Star3 = new BoolGateBase[] { timeLimit };
        // The relay carries collisions from the bus to NoCollisionModifier and modifier failures
        // back onto the bus.
        var relayObject = Inactive("ModifierRelay");
        var relay = relayObject.AddComponent<MissionModifierEvents>();
        OnBus(relayObject);
        relayObject.SetActive(true);
        relay.OnCollision.AddListener(noCollision.OnCollisionEnterEvent);
        foreach (var modifier in new MissionModifier[] { noCollision, timeLimit })
        {
            modifier.ModifierFailed.AddListener(relay.OnModifierFailed);
        }
        var probe = NewProbe();
        // Three 0.25 s frames start the mission and activate the objective and its modifiers.
        Host.Frames(3, 0.25f);
        Assert.True(drive.Active && noCollision.Active && timeLimit.Active);

        // A Terrain hit keeps star 2; a Wall hit fails it and deactivates index 1 while stars 1
        // and 3 hold.
        probe.Raise(new OnCollisionEvent(Hit("Terrain")));
        Assert.True(stars.StarTwoState);
        probe.Raise(new OnCollisionEvent(Hit("Wall")));
        Assert.False(stars.StarTwoState);
        Assert.Contains(1, deactivated);
        Assert.True(stars.StarOneState && stars.StarThreeState);

        // Eight more 0.25 s frames make 2.75 s in all, past the limit's 1.5 s and the modifier's 2
        // s, so stars 1 and 3 fail as well and the objective no longer validates.
        Host.Frames(8, 0.25f);
        Assert.False(stars.StarOneState);
        Assert.Contains(0, deactivated);
        Assert.False(stars.StarThreeState);
        Assert.Contains(2, deactivated);
        Assert.False(drive.Valid());
    }

    /// <summary>
    /// Collisions are told apart by the other object's tag: Terrain and StarIgnoresCollision leave
    /// a star in place, and Wall costs one.
    /// </summary>
    private static Collision Hit(string tag)
    {
        var other = new GameObject("Other");
        other.tag = tag;
        return Host.CollisionWith(other.AddComponent<Collider>());
    }

    [Fact]
    public void Modifiers_TimeLimitFailsAtZeroAndNoCollisionOnlyWhileActive()
    {
        var go = new GameObject("Modifiers");
        var timeLimit = go.AddComponent<TimeLimitModifier>();
        var noCollision = go.AddComponent<NoCollisionModifier>();
        int failures = 0;
        timeLimit.ModifierFailed.AddListener(gate => failures++);
        // The limit is one second; the first 0.25 s frame passes before activation and is not
        // counted.
        Host.Set(timeLimit, "totalTimeSeconds", 1f);
        Host.Frame(0.25f);
        timeLimit.SetModifierActive();
        // Three frames after activation leave 0.25 s and the modifier still validates; the fourth
        // reaches zero and fails it once, and later frames do not fail it again.
        Host.Frames(3, 0.25f);
        Assert.True(timeLimit.Validate());
        Host.Frame(0.25f);
        Assert.Equal(1, failures);
        Assert.False(timeLimit.Validate());
        Host.Frames(4, 0.25f);
        Assert.Equal(1, failures);

        // A hit before SetModifierActive is ignored; once active, a StarIgnoresCollision hit is
        // ignored, and a Wall hit fails the modifier and deactivates it.
        noCollision.OnCollisionEnterEvent(Hit("Wall"));
        Assert.True(noCollision.Validate());
        noCollision.SetModifierActive();
        noCollision.OnCollisionEnterEvent(Hit("StarIgnoresCollision"));
        Assert.True(noCollision.Validate());
        noCollision.OnCollisionEnterEvent(Hit("Wall"));
        Assert.False(noCollision.Validate());
        Assert.False(noCollision.Active);
    }

    /// <summary>The HUD clock with the timer bus beside it, wired as the HUD has them.</summary>
    private static UITimer NewClock(out TimerEvents timerEvents)
    {
        var go = Inactive("Clock");
        var label = go.AddComponent<Text>();
        var clock = go.AddComponent<UITimer>();
        timerEvents = go.AddComponent<TimerEvents>();
        OnBus(go);
        go.SetActive(true);
        // The clock reports elapsed time to TimerEvents, which passes it on as OnTick, and the bus
        // commands start, stop and reset the clock.
        clock.OnTimerElapsedTime.AddListener(timerEvents.OnTimerElapsedTime);
        timerEvents.OnStartTimer.AddListener(clock.StartTimer);
        timerEvents.OnStopTimer.AddListener(clock.StopTimer);
        timerEvents.OnResetTimer.AddListener(clock.ResetTimer);
        return clock;
    }

    [Fact]
    public void Timers_HudClockShowsMinutesAndSecondsAndTheBusStartsStopsAndResetsIt()
    {
        TimerEvents timerEvents;
        var clock = NewClock(out timerEvents);
        var label = clock.GetComponent<Text>();
        var ticks = new List<float>();
        timerEvents.OnTick.AddListener(ticks.Add);

        // Before Enable, StartTimer on the events does nothing: the label stays 00:00 and no tick
        // arrives.
        timerEvents.StartTimer();
        Host.Frame(1f);
        Assert.Equal("00:00", label.text);
        Assert.Empty(ticks);

        timerEvents.Enable();
        timerEvents.StartTimer();
        // Sixty-five one-second frames show 01:05, minutes and then seconds, and the last tick
        // carries 65.
        Host.Frames(65, 1f);
        Assert.Equal("01:05", label.text);
        Assert.Equal(65f, ticks[ticks.Count - 1]);

        // Stop holds the shown time; Reset shows 00:00, and a later Start counts up from zero
        // again.
        timerEvents.StopTimer();
        Host.Frames(5, 1f);
        Assert.Equal("01:05", label.text);
        timerEvents.ResetTimer();
        Host.Frame(1f);
        Assert.Equal("00:00", label.text);
        timerEvents.StartTimer();
        Host.Frame(1f);
        Assert.Equal("00:01", label.text);
    }

    [Fact]
    public void Timers_CountdownReportsItsStatesAndParkTimerCompletes()
    {
        var go = new GameObject("Timers");
        var timer = go.AddComponent<Timer>();
        var states = new List<TimerState>();
        timer.OnTimerStateChanged = new TimerStateChanged();
        timer.OnTimerStateChanged.AddListener(states.Add);
        var park = go.AddComponent<ParkTimer>();
        int parked = 0;
        park.onComplete = () => parked++;

        // Two one-second frames report Started and then Counting; two more reach Completed, and by
        // then the park timer's onComplete has run once.
        timer.StartTimer();
        park.StartTimer();
        Host.Frames(2, 1f);
        Assert.Equal(new[] { TimerState.Started, TimerState.Counting }, states);
        Assert.True(timer.IsCounting);
        Host.Frames(2, 1f);
        Assert.Equal(TimerState.Completed, states[2]);
        Assert.Equal(1, parked);
        // Starting again after completion reports Started and Counting at once, without waiting
        // for a frame.
        timer.StartTimer();
        Assert.Equal(new[] { TimerState.Started, TimerState.Counting }, states.Skip(3));

        // A park timer stopped after two seconds does not call onComplete, and its count is back
        // at 0.
        park.StartTimer();
        Host.Frames(2, 1f);
        park.StopTimer();
        Host.Frames(3, 1f);
        Assert.Equal(1, parked);
        Assert.Equal(0, park.count);
        // Stopping the countdown reports Stopted as its last state.
        timer.StopTimer();
        Assert.Equal(TimerState.Stopted, states.Last());
    }

    [Fact]
    public void NextButton_MakesTheNextMissionCurrentAndLoadsItsScene()
    {
        var missions = new MissionItemRepository().GetAll();
        Host.BuildScenes.AddRange(new[] { "Init", "Menu", "UISetup" }.Concat(missions.Select(m => m.MissionName)));
        var loaded = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        var hud = Inactive("Hud");
        var events = hud.AddComponent<HudEvents>();
        OnBus(hud);
        // The next button loads through LoadCurrentMission, which reads the current mission after
        // NextButtonPressed has advanced it, so mission 1's scene loads after UISetup.
        events.OnNextButtonPressed.AddListener(hud.AddComponent<SceneController>().LoadCurrentMission);
        hud.SetActive(true);

        MissionInfoHandler.SetCurrentMission(0);
        events.NextButtonPressed();
        Assert.Equal(1, MissionInfoHandler.CurrentMissionDataIndex);
        Assert.Equal(new[] { "UISetup", missions[1].MissionName }, loaded);

        // At the last mission the index stays where it is.
        MissionInfoHandler.SetCurrentMission(missions.Length - 1);
        events.NextButtonPressed();
        Assert.Equal(missions.Length - 1, MissionInfoHandler.CurrentMissionDataIndex);
    }

    [Fact]
    public void ChoosingAMission_CurrentAndNextMissionDescriptionCardAndObjectiveOrder()
    {
        var missions = new MissionItemRepository().GetAll();
        MissionInfoHandler.SetCurrentMission(missions[0].MissionName);
        Assert.Equal(0, MissionInfoHandler.CurrentMissionDataIndex);

        var card = new GameObject("Card").AddComponent<MissionDescriptionView>();
        card.MissionDescriptionLabel = card.gameObject.AddComponent<Text>();
        card.LockedImage = new GameObject("Locked");
        // UpdateData makes the card's mission current, shows its description and shows LockedImage
        // while the mission is locked; null leaves the card unchanged.
        card.UpdateData(missions[1]);
        Assert.Equal(missions[1].MissionDescription, card.MissionDescriptionLabel.text);
        Assert.Equal(missions[1], MissionInfoHandler.CurrentMissionData);
        Assert.True(card.LockedImage.activeSelf);
        card.UpdateData(missions[0]);
        Assert.False(card.LockedImage.activeSelf);
        card.UpdateData(null);
        Assert.Equal(missions[0].MissionDescription, card.MissionDescriptionLabel.text);

        var collect = card.gameObject.AddComponent<CollectMissionDescription>();
        var described = new List<string>();
        collect.OnDescriptionCollected.AddListener(described.Add);
        // Show passes the current mission's description to OnDescriptionCollected.
        collect.Show();
        Assert.Equal(new[] { missions[0].MissionDescription }, described);

        var listed = NewObjective<TestObjective>("Listed", 1);
        var unlisted = NewObjective<TestObjective>("Unlisted", 2);
        var global = NewObjective<GlobalTimeLimit>("Global", 0, true);
        // On activation ObjectiveOrder deactivates the objectives it does not list; the listed one
        // and the global one stay active.
        var orderObject = Inactive("ObjectiveOrder");
        orderObject.AddComponent<ObjectiveOrder>().Objectives.Add(new ObjectiveOrder.ObjectiveOrders { Objective = listed, Order = 1 });
        orderObject.SetActive(true);
        Assert.True(listed.gameObject.activeSelf && global.gameObject.activeSelf);
        Assert.False(unlisted.gameObject.activeSelf);
    }

    private static T NewChild<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.AddComponent<T>();
    }

    [Fact]
    public void BonusMission_ClockTakesStarsAtTheDataThresholdsAndBulldozerHitsFinishIt()
    {
        // This is the data's first bonus mission; its thresholds are at least 60, as checked
        // below, so the three start-up frames cannot take a star.
        var bonusData = new MissionItemRepository().GetAllBonusDatas()[0];
        MissionInfoHandler.SetCurrentMission(bonusData.Name);
        var manager = NewManager(0f);
        var shown = new List<MissionComplete>();
        var hudEvents = manager.GetComponent<HudEvents>();
        hudEvents.OnShowMissionCompleteScreen.AddListener(shown.Add);
        // Tagged Player and HUD objects and an AUX child under HUD are set up; the counter built
        // from uiPrefab is later read back as AUX's first child.
        var player = new GameObject("Player");
        player.tag = "Player";
        var hud = new GameObject("HUD");
        hud.tag = "HUD";
        var aux = new GameObject("AUX");
        aux.transform.SetParent(hud.transform);
        var uiPrefab = new GameObject("BonusUI");
        uiPrefab.AddComponent<TextDisplayReferencer>().TextDisplay = uiPrefab.AddComponent<Text>();
        var targets = new GameObject("Targets");
        // Two targets under Targets make the counter start at 2/2, and each Player hit removes
        // one.
        new GameObject("Target0").transform.SetParent(targets.transform);
        new GameObject("Target1").transform.SetParent(targets.transform);
        var deactivated = new List<int>();
        var bonus = NewObjective<BonusObjective>("Bonus", 1, false, go =>
        {
            AddStarBinder(go, deactivated);
            // BonusDataSetter copies the current mission's thresholds into the objective, which
            // the equality check below confirms.
            go.AddComponent<BonusDataSetter>();
            var bulldozer = go.AddComponent<BulldozerBonus>();
            bulldozer.DestroyablesRoot = targets.transform;
            bulldozer.UIPrefab = uiPrefab;
        });
        TimerEvents timerEvents;
        NewClock(out timerEvents);
        timerEvents.Enable();
        // Clock ticks feed the objective's OnTick, and the mission start starts the clock.
        timerEvents.OnTick.AddListener(bonus.OnTick);
        manager.MissionStart.AddListener(timerEvents.StartTimer);
        var thresholds = new[] { bonusData.Star1, bonusData.Star2, bonusData.Star3 };
        Assert.Equal(thresholds, new[] { (int)bonus.StarOneCondition, (int)bonus.StarTwoCondition, (int)bonus.StarThreeCondition });
        Assert.True(thresholds.Min() >= 60);
        var stars = manager.GetComponent<StarManager>();
        Func<bool[]> starStates = () => new[] { stars.StarOneState, stars.StarTwoState, stars.StarThreeState };
        var expected = new[] { true, true, true };

        Host.Frames(3);
        // After the start-up frames, min minus one one-second frames keep every star, and two more
        // pass the lowest threshold, which takes only that star; with thresholds 60, 90 and 120
        // that is star 1 once 61 s have passed.
        Host.Frames(thresholds.Min() - 1, 1f);
        Assert.Equal(expected, starStates());
        Host.Frames(2, 1f);
        expected[Array.IndexOf(thresholds, thresholds.Min())] = false;
        Assert.Equal(expected, starStates());
        Assert.Contains(Array.IndexOf(thresholds, thresholds.Min()), deactivated);

        var counter = aux.transform.GetChild(0).GetComponent<Text>();
        Assert.Equal("2/2", counter.text);
        // Hits count only from a Player-tagged collider; the last target completes the objective
        // and the mission, and the result still shows the lost star.
        targets.transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", Hit("Player"));
        Assert.Equal("1/2", counter.text);
        Assert.Equal(MissionObjectiveState.Active, bonus.ObjectiveState);
        targets.transform.GetChild(1).gameObject.SendMessage("OnCollisionEnter", Hit("Player"));
        Assert.Equal("0/2", counter.text);
        Assert.Equal(MissionObjectiveState.Complete, bonus.ObjectiveState);
        var result = Assert.Single(shown);
        Assert.Equal(bonusData.Name, result.Title);
        Assert.Equal(expected, new[] { result.ShowObjective1Star, result.ShowObjective2Star, result.ShowObjective3Star });
    }

    [Fact]
    public void BulldozerBonus_WithoutAUICountsTheHitsAndFinishes()
    {
        var targets = new GameObject("Targets");
        new GameObject("Target").transform.SetParent(targets.transform);
        var go = Inactive("Bonus");
        var bulldozer = go.AddComponent<BulldozerBonus>();
        bulldozer.DestroyablesRoot = targets.transform;
        int finished = 0;
        // Without UIPrefab or a HUD the hits are still counted, and FinishHandler runs after the
        // only target is hit.
        bulldozer.FinishHandler += () => finished++;
        go.SetActive(true);
        Host.Frame();

        targets.transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", Hit("Player"));
        Assert.Equal(1, finished);
    }

    [Fact]
    public void BonusObjective_TakesTheStarsWhoseThresholdsTheTimeReached()
    {
        var manager = NewManager(0f);
        var stars = manager.GetComponent<StarManager>();
        var deactivated = new List<int>();
        // The binder's own list is discarded, and deactivated is hooked to the same counter event
        // instead.
        var bonus = NewObjective<BonusObjective>("Bonus", 1, false, go => AddStarBinder(go, new List<int>()).GetComponent<StarCounterEvents>().OnDeactivateStar.AddListener(deactivated.Add));
        // Thresholds fall from star 1 to star 3, so a shorter time reaches star 3 first: 29.9
        // takes none, 30 takes star 3 and 95 takes the other two.
        bonus.StarOneCondition = 90f;
        bonus.StarTwoCondition = 60f;
        bonus.StarThreeCondition = 30f;
        Host.Frame();

        bonus.OnTick(29.9f);
        Assert.Empty(deactivated);
        bonus.OnTick(30f);
        Assert.False(stars.StarThreeState);
        Assert.True(stars.StarTwoState);
        bonus.OnTick(95f);
        Assert.False(stars.StarOneState || stars.StarTwoState);
        Assert.Equal(new[] { 0, 1, 2 }, new SortedSet<int>(deactivated));
        Assert.False(bonus.Validate());
    }

    [Fact]
    public void Hud_ButtonsRaiseTheirEventsAndTheCompleteScreenShowsTheResult()
    {
        var hudObject = Inactive("Hud");
        var hud = hudObject.AddComponent<HudEvents>();
        OnBus(hudObject);
        hudObject.SetActive(true);
        var pressed = new List<string>();
        hud.OnPauseButtonPressed.AddListener(() => pressed.Add("Pause"));
        hud.OnHomeButtonPressed.AddListener(() => pressed.Add("Home"));
        hud.OnRestartButtonPressed.AddListener(() => pressed.Add("Restart"));
        hud.PauseButtonPressed();
        hud.HomeButtonPressed();
        hud.RestartButtonPressed();
        // Resume has no listener here, so only the other three presses are recorded.
        hud.ResumeButtonPressed();
        Assert.Equal(new[] { "Pause", "Home", "Restart" }, pressed);

        var screenObject = new GameObject("MissionCompleteScreen");
        var screen = screenObject.AddComponent<MissionCompleteScreen>();
        screen.TitleLabel = NewChild<Text>(screenObject, "Title");
        screen.Objective2Description = NewChild<Text>(screenObject, "Objective2");
        screen.Objective1Star = NewChild<Image>(screenObject, "Star1");
        screen.Objective2Star = NewChild<Image>(screenObject, "Star2");
        var buttons = new GameObject("Buttons");
        buttons.transform.SetParent(screenObject.transform, false);
        screen.NextButton = NewChild<Button>(buttons, "Next");
        var nextLabel = NewChild<Text>(screen.NextButton.gameObject, "Label");
        nextLabel.text = "NEXT";
        nextLabel.fontSize = 40;
        screenObject.SetActive(false);
        hud.OnShowMissionCompleteScreen.AddListener(screen.Show);
        hud.OnHideMissionCompleteScreen.AddListener(screen.Hide);
        var missions = new MissionItemRepository().GetAll();

        // Title, second description and stars 1 and 3 are shown, the next button's label is
        // changed to the expected text at size 20, and no interstitial is asked for here.
        hud.ShowMissionCompleteScreen(new MissionComplete(missions[0].MissionName, "Drive", "Careful", "Quick", null, true, false, true));
        Assert.True(screenObject.activeSelf);
        Assert.Equal(missions[0].MissionName, screen.TitleLabel.text);
        Assert.Equal("Careful", screen.Objective2Description.text);
        Assert.True(screen.Objective1Star.enabled);
        Assert.False(screen.Objective2Star.enabled);
        Assert.True(screen.NextButton.gameObject.activeSelf);
        Assert.Equal("下一关", nextLabel.text);
        Assert.Equal(20, nextLabel.fontSize);
        Assert.Equal(0, AdsHandler.Instance.InterstitialRequests);

        hud.HideMissionCompleteScreen();
        Assert.False(screenObject.activeSelf);
        AdsHandler.GGInt = "2";
        // For the last mission the next button is hidden, and with GGInt "2" this show asks for
        // one interstitial.
        hud.ShowMissionCompleteScreen(new MissionComplete(missions[missions.Length - 1].MissionName, null, null, null, null, true, true, true));
        Assert.False(screen.NextButton.gameObject.activeSelf);
        Assert.Equal(1, AdsHandler.Instance.InterstitialRequests);
    }

    [Fact]
    public void MissionSave_UnlocksTheNextMissionSavesStarsAndGivesTheBonusSkinOnTheThirdStar()
    {
        SaveSystem.Init();
        var missions = new MissionItemRepository().GetAll();
        var save = new GameObject("MissionSave").AddComponent<MissionSave>();
        var skins = new List<string>();
        save.OnSkinUnlocked.AddListener(skins.Add);
        Assert.False(SaveSystem.GetMissionByIndex(1).IsUnlocked);

        MissionInfoHandler.SetCurrentMission(0);
        // Stars 1 and 3 on the first mission unlock mission 1 and add 2 stars to the total; no
        // skin is given.
        save.OnMissionComplete(new MissionComplete(missions[0].MissionName, null, null, null, null, true, false, true));
        Assert.True(SaveSystem.GetMissionByIndex(1).IsUnlocked);
        var progress = SaveSystem.GetMissionByID(missions[0].MissionName);
        Assert.True(progress.FirstStarUnlocked && progress.ThirdStarUnlocked);
        Assert.False(progress.SecondStarUnlocked);
        Assert.Equal(2, SaveSystem.GetTotalStars());
        Assert.Empty(skins);

        var bonus = Array.FindIndex(missions, mission => mission.IsBonus);
        MissionInfoHandler.SetCurrentMission(bonus);
        // The bonus skin comes only with the third star, and each three-star bonus run gives it to
        // the next vehicle in the bonus order; VehicleIDs then lists the newest vehicle first.
        save.OnMissionComplete(new MissionComplete(missions[bonus].MissionName, null, null, null, null, true, true, false));
        Assert.Empty(skins);
        save.OnMissionComplete(new MissionComplete(missions[bonus].MissionName, null, null, null, null, true, true, true));
        save.OnMissionComplete(new MissionComplete(missions[bonus].MissionName, null, null, null, null, true, true, true));
        var order = new PlayerDataItemRepository().GetBonusSkinOrder();
        Assert.Equal(new[] { order[0], order[1] }, skins);
        Assert.Equal(new[] { order[1], order[0] }, SaveSystem.GetSkinByIndex(MissionSave.BonusSkinIndex).VehicleIDs);
    }
}
