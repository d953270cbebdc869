/*
 * Checks the menu and scene plumbing: MenuManager opening and closing menus with a history and
 * each menu's time scale, focus loss, message boxes, the device back button and interstitial
 * requests. It also checks scene loading through SceneController and SceneLoadInfoSequence. Menu
 * builds each menu in code, and NewManager adds the manager to a root that stays inactive until
 * Menus, StartupMenu and OutOfFocusMenu are set. The base class resets the event bus and the
 * chosen mission before each test.
 */
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelbeVel.Scenes;
using WelbeVel.UI;
using Xunit;

public class MenuTests : GameTest
{
    private static MenuInfo Menu(string id, float timeScale)
    {
        var rect = new GameObject(id).AddComponent<RectTransform>();
        // Both events are created here so that listeners can be added, as they are to the pause
        // menu's MenuOpen below.
        return new MenuInfo { Id = id, MenuRect = rect, TimeScale = timeScale, MenuOpen = new UnityEvent(), MenuClosed = new UnityEvent() };
    }

    private static MenuManager NewManager(GameObject root, params MenuInfo[] menus)
    {
        var manager = root.AddComponent<MenuManager>();
        manager.Menus = menus;
        // The first menu given becomes the startup menu, the root that going back never closes.
        manager.StartupMenu = menus[0].Id;
        manager.OutOfFocusMenu = "Pause";
        return manager;
    }

    [Fact]
    public void MenuManager_OpensStartupMenuThenOpensAndClosesWithHistoryAndTimeScale()
    {
        var root = new GameObject("UI");
        root.SetActive(false);
        MenuInfo main = Menu("Main", 1f), pause = Menu("Pause", 0f), settings = Menu("Settings", 0f);
        var manager = NewManager(root, main, pause, settings);
        int opened = 0;
        pause.MenuOpen.AddListener(() => opened++);
        root.SetActive(true);
        // Activation alone does not open the startup menu; it appears after one frame.
        Assert.False(main.MenuRect.gameObject.activeSelf);

        Host.Frame();
        Assert.Same(main, manager.currentMenu);
        Assert.True(main.MenuRect.gameObject.activeSelf);

        manager.OpenMenu("Pause");
        // Opening by index 2 with true shows Settings over Pause: Pause is disabled and hidden but
        // kept in the history, and the time scale is the top menu's, 0.
        manager.OpenMenu(2, true);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(MenuState.Disable, pause.MenuState);
        Assert.False(pause.MenuRect.gameObject.activeSelf);

        Host.Frames(40);
        // Going back from Settings shows Pause again and raises its MenuOpen a second time, so
        // opened reaches 2.
        manager.CloseCurrentMenu();
        Assert.Same(pause, manager.currentMenu);
        Assert.True(pause.MenuRect.gameObject.activeSelf);
        Assert.Equal(2, opened);
        Assert.Equal(0f, Time.timeScale);

        // A second back in the same pause closes the pause menu too.
        Host.Frames(40);
        manager.CloseCurrentMenu();
        Assert.Same(main, manager.currentMenu);
        // Settings is now in the Close state, and the time scale is back to Main's 1.
        Assert.Equal(MenuState.Close, settings.MenuState);
        Assert.Equal(1f, Time.timeScale);

        // The startup menu is the root and stays.
        Host.Frames(40);
        manager.CloseCurrentMenu();
        Assert.Same(main, manager.currentMenu);

        // Closing Main while Settings is on top leaves Settings current; CloseAllMenus leaves no
        // menu current and sets the time scale to 1.
        manager.OpenMenu("Settings");
        manager.CloseMenu("Main");
        Assert.Same(settings, manager.currentMenu);
        manager.CloseAllMenus();
        Assert.Null(manager.currentMenu);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MenuManager_OpensTheOutOfFocusMenuOnFocusChangeButNotOverTheStartupMenu()
    {
        var root = new GameObject("UI");
        root.SetActive(false);
        MenuInfo main = Menu("Main", 1f), pause = Menu("Pause", 0f), settings = Menu("Settings", 1f);
        var manager = NewManager(root, main, pause, settings);
        root.SetActive(true);
        Host.Frame();

        // Losing focus over the startup menu opens nothing; over Settings it opens the
        // OutOfFocusMenu, Pause, with its time scale 0.
        root.SendMessage("OnApplicationFocus", false);
        Assert.Same(main, manager.currentMenu);

        manager.OpenMenu("Settings");
        root.SendMessage("OnApplicationFocus", false);
        Assert.Same(pause, manager.currentMenu);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MenuManager_ShowsTheMessageBoxOfItsTypeFromTestPopup()
    {
        var root = new GameObject("UI");
        root.SetActive(false);
        MenuInfo main = Menu("Main", 1f), box = Menu("Popup", 1f);
        var popup = box.MenuRect.gameObject.AddComponent<Popup>();
        // The popup's private message type is set to Ok, so MessageBox calls of that type pick
        // this popup.
        Host.Set(popup, "_messageType", MessageType.Ok);
        popup.MessageText = box.MenuRect.gameObject.AddComponent<Text>();
        popup.Image = box.MenuRect.gameObject.AddComponent<Image>();
        var manager = NewManager(root, main, box);
        var test = root.AddComponent<TestPopup>();
        test.sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        root.SetActive(true);
        Host.Frame();

        // Releasing A makes TestPopup open the popup with its text and sprite.
        Host.ReleaseKey(KeyCode.A);
        Host.Frame();
        Assert.Same(box, manager.currentMenu);
        Assert.Equal("Hello World!", popup.MessageText.text);
        Assert.Same(test.sprite, popup.Image.sprite);

        bool confirmed = false;
        // MessageBox returns the popup it opened; Confirm runs the callback and closes the popup,
        // leaving Main current.
        Assert.Same(popup, manager.MessageBox("Sure?", MessageType.Ok, () => confirmed = true));
        popup.Confirm();
        Assert.True(confirmed);
        Assert.Same(main, manager.currentMenu);

        // No window of the Default type: nothing opens.
        Assert.Null(manager.MessageBox("Hi", MessageType.Default));
        Assert.Same(main, manager.currentMenu);
    }

    [Fact]
    public void DeviceBackButton_RaisesOnBackInItsMenuAndStaysQuietOnceAllMenusClosed()
    {
        var root = new GameObject("UI");
        root.SetActive(false);
        MenuInfo main = Menu("Main", 1f), pause = Menu("Pause", 0f);
        var manager = NewManager(root, main, pause);
        var back = root.AddComponent<DeviceBackButton>();
        // The back button answers only while its menu id, Main, is current: a press with Pause on
        // top and a press after all menus have closed both leave the count at 1.
        Host.Set(back, "_enableAtID", "Main");
        int pressed = 0;
        back.OnBackButtonPressed.AddListener(() => pressed++);
        root.SetActive(true);
        Host.Frames(20);

        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, pressed);

        manager.OpenMenu("Pause");
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, pressed);

        manager.CloseAllMenus();
        Host.Frames(20);
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, pressed);
    }

    [Fact]
    public void MenuManager_AsksForInterstitialsByThePolicyOnMenuOpens()
    {
        // With GGInt "2", four opens of Garage give two requests and one pauseMenu open gives a
        // third; with GGInt null a further open asks for none.
        AdsHandler.GGInt = "2";
        var root = new GameObject("UI");
        root.SetActive(false);
        MenuInfo main = Menu("Main", 1f), garage = Menu("Garage", 1f), pause = Menu("pauseMenu", 0f);
        var manager = NewManager(root, main, garage, pause);
        root.SetActive(true);
        Host.Frame();

        for (int i = 0; i < 4; i++)
        {
            manager.OpenMenu("Garage");
            manager.CloseMenu("Garage");
        }
        Assert.Equal(2, AdsHandler.Instance.InterstitialRequests);
        manager.OpenMenu("pauseMenu");
        Assert.Equal(3, AdsHandler.Instance.InterstitialRequests);

        AdsHandler.GGInt = null;
        manager.CloseMenu("pauseMenu");
        manager.OpenMenu("pauseMenu");
        Assert.Equal(3, AdsHandler.Instance.InterstitialRequests);
    }

    [Fact]
    public void SceneController_LoadsTheMenuAndGameScenesOfItsLoadInfos()
    {
        // The scene names are put in the build list first, so loads by name resolve.
        Host.BuildScenes.AddRange(new[] { "Init", "Menu", "UISetup", "Parking", "Dumping" });
        var loaded = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + " " + mode);
        var controller = new GameObject("Scenes").AddComponent<SceneController>();
        int started = 0;
        controller.OnStartLoading.AddListener(() => started++);

        controller.LoadMenu();
        Assert.Equal(1, started);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        MissionInfoHandler.SetCurrentMission("Dumping");
        new GameObject("Scenes").AddComponent<SceneController>().LoadCurrentMission();
        // LoadMenu loads Menu alone; LoadCurrentMission loads UISetup in single mode and then the
        // mission's scene additively, leaving UISetup active.
        Assert.Equal(new[] { "Menu Single", "UISetup Single", "Dumping Additive" }, loaded);
        Assert.Equal("UISetup", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SceneLoadInfoSequence_DoesNotLoadAgainAnAdditiveSceneThatIsLoadedAndNotToBeReloaded()
    {
        Host.BuildScenes.AddRange(new[] { "Init", "UISetup", "Dumping" });
        var loaded = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);
        MissionInfoHandler.SetCurrentMission("Dumping");
        var mission = ScriptableObject.CreateInstance<SceneType>();
        Host.Set(mission, "_type", "Mission");
        var sequence = ScriptableObject.CreateInstance<SceneLoadInfoSequence>();
        // The same Mission-typed load info comes twice: the second finds Dumping already loaded
        // and skips it, so only one load is seen.
        sequence.Loadorder.AddRange(new[] { mission, mission });

        sequence.Load(new SceneLoader());
        Assert.Equal(new[] { "Dumping" }, loaded);
    }

    [Fact]
    public void LoadingText_AnimatesItsDotsAndHidesTheIcon()
    {
        var screen = new GameObject("LoadingScreen");
        var label = new GameObject("Label");
        label.transform.SetParent(screen.transform, false);
        var icon = new GameObject("LoadingIcon");
        icon.transform.SetParent(screen.transform, false);
        var text = label.AddComponent<Text>();
        text.text = "LOADING";
        label.AddComponent<LoadingText>().textComponent = text;

        // After half a second the label shows the expected text with one dot and the sibling
        // LoadingIcon is scaled to zero; it shows two dots after four more half-second frames and
        // one again after eight more.
        Host.Frame(0.5f);
        Assert.Equal("加载中.", text.text);
        Assert.Equal(Vector3.zero, icon.transform.localScale);
        Host.Frames(4, 0.5f);
        Assert.Equal("加载中..", text.text);
        Host.Frames(8, 0.5f);
        Assert.Equal("加载中.", text.text);
    }

    [Fact]
    public void LoadingScreenEvents_ClosedRaisesTheEventThatItsListenerHears()
    {
        var go = new GameObject("LoadingScreen");
        go.SetActive(false);
        var events = go.AddComponent<LoadingScreenEvents>();
        // Both bus flags are set before activation, so the component raises and listens; once it
        // is inactive, closing raises nothing.
        Host.Set(events, "_isRaising", true);
        Host.Set(events, "_isListen", true);
        int closed = 0;
        events.OnLoadingScreenClosed.AddListener(() => closed++);
        go.SetActive(true);

        events.LoadingScreenClosed();
        Assert.Equal(1, closed);

        go.SetActive(false);
        events.LoadingScreenClosed();
        Assert.Equal(1, closed);
    }
}
