/*
 * Runs a stack of UI panels for a Unity scene, plus per-panel text and layout rewrites and ad
 * triggers. Each entry in Menus is a panel: OpenMenu shows it and moves it to the front of
 * menusHistory, and CloseMenu or CloseCurrentMenu remove it and reopen whatever is then at the
 * front. Every transition goes through SetMenuState, which toggles the panel, fires its
 * UnityEvents, calls IMenuOpen, IMenuClose or IMenuDisable on its components, and on open runs
 * GetMenu's name-based rewrites and AdsHandler counters. Time.timeScale follows the front menu's
 * TimeScale and returns to resetTimeScale once history empties. Awake must run before any
 * MessageBox call because it builds the MessageType lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// Expected once per scene. Instance falls back to a scene search, and state changes are
    /// reported through OnMenuChanged.
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        /// <summary>
        /// Array position is the menu's identity for the int overloads: OpenMenu(int),
        /// CloseMenu(int), MessageWindowsInfo.index and MessageMenu.MenuIndex all index into this
        /// array, so reordering it in the inspector changes what those indices mean.
        /// </summary>
        public MenuInfo[] Menus;
        /// <summary>
        /// Receives the menu now in front, or null when history becomes empty or CloseAllMenus
        /// runs. In OpenMenu it fires after the panel is opened but before Time.timeScale is
        /// switched to the new menu's scale.
        /// </summary>
        public Action<MenuInfo> OnMenuChanged;
        /// <summary>
        /// Opened from Start. CloseCurrentMenu refuses to close a front menu with this Id, and
        /// OnApplicationFocus leaves it in place unless IgnoreStartupMenu is set. An empty value
        /// makes Start open nothing.
        /// </summary>
        [MenuName]
        public string StartupMenu;
        /// <summary>
        /// Opened on any focus change; if no menu has this Id, FindIndex yields -1 and
        /// OpenMenu(int) does nothing.
        /// </summary>
        [MenuName]
        public string OutOfFocusMenu;
        /// <summary>
        /// When true, OnApplicationFocus switches to OutOfFocusMenu even while the startup menu is
        /// in front.
        /// </summary>
        public bool IgnoreStartupMenu;

        /// <summary>
        /// Scale restored when no menu is left in history, and also by CloseAllMenus and OnDestroy.
        /// It is captured in Start and again each time OpenMenu runs with an empty history, so a
        /// scale the game set before the first menu opened is what comes back.
        /// </summary>
        protected float resetTimeScale;
        /// <summary>
        /// Set in Start so focus events delivered before Start are ignored.
        /// </summary>
        protected bool started;

        /// <summary>
        /// Assigned by the first Awake that finds it unset; a second MenuManager never replaces it.
        /// </summary>
        [System.NonSerialized]
        protected static MenuManager instance;

        public static MenuManager Instance
        {
            get
            {
                // Lazy lookup for callers that run before any Awake; stays null if the scene has
                // no MenuManager.
                if (instance == null)
                {
                    instance = UnityEngine.Object.FindObjectOfType<MenuManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Index 0 of menusHistory is the front, most recently opened menu; null when nothing is in
        /// history.
        /// </summary>
        public MenuInfo currentMenu
        {
            get
            {
                if (menusHistory.Count == 0)
                    return null;
                return menusHistory[0];
            }
        }

        /// <summary>
        /// Front at index 0. AddMenusToHistory moves an existing entry rather than inserting it
        /// twice, so each menu appears at most once.
        /// </summary>
        protected List<MenuInfo> menusHistory = new List<MenuInfo>();
        /// <summary>
        /// One reusable window per MessageType, filled in Awake from menus whose panel carries a
        /// MessageMenu.
        /// </summary>
        protected Dictionary<MessageType, MessageWindowsInfo> messagesWindows = new Dictionary<MessageType, MessageWindowsInfo>();

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }

            for (int i = 0; i < Menus.Length; i++)
            {
                MenuInfo menu = Menus[i];
                MessageMenu messageMenu = menu.MenuRect.GetComponent<MessageMenu>();
                if (messageMenu != null)
                {
                    // A later menu with the same MessageType is not registered, so MessageBox
                    // always uses the first such menu in Menus order.
                    if (!messagesWindows.ContainsKey(messageMenu.MessageType))
                    {
                        MessageWindowsInfo mwi = new MessageWindowsInfo();
                        mwi.index = i;
                        mwi.messageMenu = messageMenu;
                        messageMenu.MenuIndex = i;

                        messagesWindows.Add(messageMenu.MessageType, mwi);
                    }
                }

                if (menu.MenuRect != null)
                {
                    // Every panel starts hidden; only SetMenuState with Open makes one visible.
                    menu.MenuRect.gameObject.SetActive(false);
                }
            }

        }

        protected virtual void Start()
        {
            started = true;
            // Captured before OpenMenu applies the startup menu's own TimeScale, so closing
            // everything later returns to the scene's original scale.
            resetTimeScale = Time.timeScale;

            //打开主界面
            OpenMenu(StartupMenu);
        }

        /// <summary>
        /// focusStatus is not read, so this runs both when focus is gained and when it is lost.
        /// Example: StartupMenu "Main" in front and IgnoreStartupMenu false returns early; any
        /// other front menu causes OutOfFocusMenu to be opened and pushed to history.
        /// </summary>
        protected virtual void OnApplicationFocus(bool focusStatus)
        {
            if (!started)
            {
                return;
            }

            // All four conditions must hold to keep the current menu: something is in front, the
            // startup guard is enabled, a startup Id is set, and that Id is the front menu's.
            if (currentMenu != null && !IgnoreStartupMenu && StartupMenu != string.Empty && currentMenu.Id == StartupMenu)
            {
                return;
            }

            int index = Array.FindIndex(Menus, delegate (MenuInfo m) { return m.Id == OutOfFocusMenu; });
            OpenMenu(index);
        }

        /// <summary>
        /// First menu with a matching Id, or null when Menus is unset or nothing matches.
        /// </summary>
        public virtual MenuInfo GetMenuInfo(string id)
        {
            if (Menus == null)
                return null;

            return Array.Find(Menus, delegate (MenuInfo m) { return m.Id == id; });
        }

        /// <summary>
        /// Time scale is restored before the null check, so it happens even without menus. Every
        /// menu with a panel is put through Close, firing MenuClosed and IMenuClose even on menus
        /// that were not open.
        /// </summary>
        public virtual void CloseAllMenus()
        {
            Time.timeScale = resetTimeScale;

            if (Menus == null)
            {
                return;
            }

            foreach (MenuInfo menu in Menus)
            {
                if (menu.MenuRect != null)
                {
                    SetMenuState(menu, MenuState.Close);
                }
            }

            menusHistory.Clear();
            MenuChanged(null);
        }

        /// <summary>
        /// Empty id returns null without a lookup; otherwise the first menu with that Id is opened,
        /// and an unknown Id gives index -1, which the int overload turns into null.
        /// </summary>
        public virtual MenuInfo OpenMenu(string id, bool closeParent = false, bool saveInHistory = true)
        {
            if (id == string.Empty)
            {
                return null;
            }

            int menuIndex = Array.FindIndex(Menus, delegate (MenuInfo m) { return m.Id == id; });
            return OpenMenu(menuIndex, closeParent, saveInHistory);
        }

        /// <summary>
        /// Example: history [A], OpenMenu(B, closeParent: true) puts A into Disable (hidden,
        /// MenuDisable fired) but keeps it in history, opens B, sets timeScale to B.TimeScale and
        /// leaves history [B, A], so closing B later reopens A.
        /// </summary>
        public virtual MenuInfo OpenMenu(int index, bool closeParent = false, bool saveInHistory = true)
        {
            if (index < 0 || index >= Menus.Length)
            {
                return null;
            }

            // Reopening the front menu returns it without re-running SetMenuState, so its open
            // events, GetMenu rewrites and ad counters do not fire again.
            if (currentMenu == Menus[index])
            {
                return currentMenu;
            }

            // Only the first menu opened from an empty history records the scale to return to;
            // nested opens must not overwrite it with a menu's scale.
            if (menusHistory.Count == 0)
            {
                resetTimeScale = Time.timeScale;
            }

            // Without closeParent the previous front menu is left active, so it stays visible
            // behind the new one.
            if (closeParent)
            {
                if (menusHistory.Count > 0)
                {
                    SetMenuState(menusHistory[0], MenuState.Disable);
                }
            }

            MenuInfo menu = Menus[index];
            SetMenuState(menu, MenuState.Open);
            MenuChanged(menu);
            Time.timeScale = menu.TimeScale;

            // With saveInHistory false the panel is shown and its TimeScale applied, but
            // currentMenu stays as it was and CloseCurrentMenu will not close this panel.
            if (saveInHistory)
            {
                AddMenusToHistory(menu);
            }
            return menu;
        }

        /// <summary>
        /// Empty id is ignored; an unknown Id becomes -1, which the int overload ignores.
        /// </summary>
        public virtual void CloseMenu(string id)
        {
            if (id == string.Empty)
            {
                return;
            }

            CloseMenu(Array.FindIndex(Menus, delegate (MenuInfo m) { return m.Id == id; }));
        }

        /// <summary>
        /// Closes the menu wherever it sits in history, not only the front one. Example: history
        /// [B, A], CloseMenu(A) leaves [B], and B is put through Open again, so its MenuOpen,
        /// GetMenu rewrites and ad counters run a second time.
        /// </summary>
        public virtual void CloseMenu(int index)
        {
            if (index < 0 || index >= Menus.Length)
            {
                return;
            }

            MenuInfo menu = Menus[index];
            menu.MenuRect.gameObject.SetActive(false);
            SetMenuState(menu, MenuState.Close);
            RemoveMenuFromHistory(menu);

            // Whatever is now in front is reactivated and its scale applied; with nothing left,
            // the saved scale returns and listeners get null.
            if (menusHistory.Count > 0)
            {
                Time.timeScale = menusHistory[0].TimeScale;
                SetMenuState(menusHistory[0], MenuState.Open);
                MenuChanged(menusHistory[0]);
            }
            else
            {
                Time.timeScale = resetTimeScale;
                MenuChanged(null);
            }
        }

        /// <summary>
        /// Starts at 0, so calls during the first 0.5 s of unscaled time are also ignored.
        /// </summary>
        private float lastCloseTime;
        public virtual void CloseCurrentMenu()
        {
            // Calls within 0.5 s of the last accepted one are ignored. Unscaled time, so the wait
            // also ends while timeScale is 0.
            if (lastCloseTime + 0.5f > Time.unscaledTime)
                return;
            // Recorded before the startup check, so an aborted close of the startup menu still
            // starts a new 0.5 s wait.
            lastCloseTime = Time.unscaledTime;
            if (menusHistory.Count > 0)
            {
                MenuInfo menu = menusHistory[0];

                // The startup menu is never closed this way; it must be left by opening another
                // menu or by CloseMenu or CloseAllMenus.
                if (menu.Id == StartupMenu)
                {
                    Debug.Log("Menu to close equals startup menu, aborting");
                    return;
                }

                menu.MenuRect.gameObject.SetActive(false);
                SetMenuState(menu, MenuState.Close);
                RemoveMenuFromHistory(menu);

                // The menu underneath may have been hidden with Disable by a closeParent open;
                // putting it through Open shows it again and reapplies its TimeScale.
                if (menusHistory.Count > 0)
                {
                    menu = menusHistory[0];
                    Time.timeScale = menu.TimeScale;
                    SetMenuState(menu, MenuState.Open);
                    menu.MenuRect.gameObject.SetActive(true);
                    MenuChanged(menu);
                }
            }

            // Also runs when history was already empty at the call, restoring the scale and
            // raising OnMenuChanged(null) again.
            if (menusHistory.Count == 0)
            {
                Time.timeScale = resetTimeScale;
                MenuChanged(null);
            }
        }

        /// <summary>
        /// Same as the title overload with an empty title.
        /// </summary>
        public MessageMenu MessageBox(string message, MessageType messageType = MessageType.Default, Action onConformClick = null, Action onCancelClick = null)
        {
            return MessageBox(message, string.Empty, messageType, onConformClick, onCancelClick);
        }

        /// <summary>
        /// The sprite is applied only when the registered window is a Popup; if no window exists
        /// for the type, the result is null and the cast skips the sprite.
        /// </summary>
        public MessageMenu MessageBox(string message, Sprite sprite, MessageType messageType = MessageType.Default, Action onConformClick = null, Action onCancelClick = null)
        {
            MessageMenu messageMenu = MessageBox(message, messageType, onConformClick, onCancelClick);
            Popup popup = messageMenu as Popup;
            if (popup != null)
            {
                popup.SetSprite(sprite);
            }
            return messageMenu;
        }

        /// <summary>
        /// Title and sprite variant; same Popup-only sprite rule as above.
        /// </summary>
        public MessageMenu MessageBox(string message, Sprite sprite, string title, MessageType messageType = MessageType.Default,
            Action onConformClick = null, Action onCancelClick = null)
        {
            MessageMenu messageMenu = MessageBox(message, title, messageType, onConformClick, onCancelClick);
            Popup popup = messageMenu as Popup;
            if (popup != null)
            {
                popup.SetSprite(sprite);
            }
            return messageMenu;
        }

        /// <summary>
        /// Each MessageType has a single window, so a second call overwrites the message, title and
        /// callbacks of the first. If that window is already in front, OpenMenu returns early, so
        /// the content changes but its open events do not fire again. Returns null when the type
        /// was not registered in Awake.
        /// </summary>
        public virtual MessageMenu MessageBox(string message, string titel = "",
            MessageType messageType = MessageType.Default, Action onConformClick = null, Action onCancelClick = null)
        {

            if (!messagesWindows.ContainsKey(messageType))
            {
                return null;
            }

            MessageWindowsInfo mwi = messagesWindows[messageType];
            // Reset on every use so the window always knows its slot in Menus.
            mwi.messageMenu.MenuIndex = mwi.index;
            mwi.messageMenu.Message = message;
            mwi.messageMenu.Titel = titel;
            mwi.messageMenu.Initialize(onConformClick, onCancelClick);
            OpenMenu(mwi.index);
            return mwi.messageMenu;
        }

        /// <summary>
        /// Example: history [C, B, A]; adding A (index 2) removes and reinserts it, giving [A, C,
        /// B]; adding C while it is at index 0 changes nothing; a new D is inserted at the front.
        /// </summary>
        private void AddMenusToHistory(MenuInfo menu)
        {
            int index = menusHistory.IndexOf(menu);
            if (index != 0 && index != -1)
            {
                menusHistory.RemoveAt(index);
            }
            if (index != 0)
            {
                menusHistory.Insert(0, menu);
            }
        }

        /// <summary>
        /// Removes the first occurrence only; a menu not in history leaves it unchanged.
        /// </summary>
        private void RemoveMenuFromHistory(MenuInfo menu)
        {
            if (menusHistory.Count == 0)
            {
                return;
            }
            menusHistory.Remove(menu);
        }

        /// <summary>
        /// Records the state, then applies it. Close and Disable fire the UnityEvent before hiding
        /// and call the interface method after. Open activates the panel first, because
        /// GetComponentsInChildren without includeInactive skips inactive objects, so GetMenu's
        /// searches and the open handlers need the hierarchy active. A null menu is ignored, but a
        /// non-null one is assumed to have a MenuRect.
        /// </summary>
        protected virtual void SetMenuState(MenuInfo menu, MenuState menuState)
        {
            if (menu == null)
            {
                return;
            }

            menu.MenuState = menuState;
            switch (menuState)
            {
                case MenuState.Close:
                    InvokeMenuState(menu.MenuClosed);
                    menu.MenuRect.gameObject.SetActive(false);
                    FunctionCall<IMenuClose>(menu.MenuRect, "MenuClose");
                    break;

                case MenuState.Disable:
                    InvokeMenuState(menu.MenuDisable);
                    menu.MenuRect.gameObject.SetActive(false);
                    FunctionCall<IMenuDisable>(menu.MenuRect, "MenuDisable");
                    break;

                case MenuState.Open:
                    menu.MenuRect.gameObject.SetActive(true);
                    GetMenu(menu);
                    InvokeMenuState(menu.MenuOpen);
                    FunctionCall<IMenuOpen>(menu.MenuRect, "MenuOpen");
                    break;
            }
        }

        /// <summary>
        /// Inspector events may be unassigned, so null is skipped.
        /// </summary>
        protected void InvokeMenuState(UnityEngine.Events.UnityEvent unityEvent)
        {
            if (unityEvent != null)
            {
                unityEvent.Invoke();
            }
        }

        /// <summary>
        /// Listeners are optional; with none subscribed, the change is not reported anywhere.
        /// </summary>
        protected void MenuChanged(MenuInfo menu)
        {
            if (OnMenuChanged != null)
            {
                OnMenuChanged(menu);
            }
        }

        /// <summary>
        /// Looks up the public method named methodName on T by reflection and invokes it on every T
        /// component on this RectTransform itself, not its children. paratmeters is passed straight
        /// to Invoke, so it must match the method's signature; null means no arguments.
        /// </summary>
        public static void FunctionCall<T>(RectTransform menu, string methodName, object[] paratmeters = null) where T : class
        {
            T[] components = menu.GetComponents<T>();
            if (components == null)
            {
                return;
            }

            var cachedMethod = typeof(T).GetMethod(methodName);

            foreach (T component in components)
            {
                if (components != null)
                {
                    cachedMethod.Invoke(component, paratmeters);
                }
            }
        }

        /// <summary>
        /// Leaving the scene with a menu open must not leave the game paused or slowed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Time.timeScale = resetTimeScale;
        }

        /// <summary>
        /// Called from SetMenuState on every open, including reopens after a close above. It
        /// dispatches on the panel's exact, case-sensitive GameObject name. Text replacements only
        /// match the original English strings, so later passes change no text, while the position
        /// assignments and ad counters run again on every open.
        /// </summary>
        public void GetMenu(MenuInfo menu)
        {
            if (menu == null)
            {
                return;
            }


            Debug.Log(menu.MenuRect.sizeDelta);


            if (menu.MenuRect.gameObject.name == "MainMenu")
            {
                FindMainMenu(menu);
                ExitMainAD();
            }

            if (menu.MenuRect.gameObject.name == "Settings")
            {
                FindSettings(menu);
            }
            if (menu.MenuRect.gameObject.name == "Garage")
            {
                FindGarege(menu);
                ExitCheKuAD();
            }

            if (menu.MenuRect.gameObject.name == "Shop")
            {
                FindShop(menu);
            }
            if (menu.MenuRect.gameObject.name == "MissionSelect")
            {
                FindMissionSelect(menu);
                ExitLevelAD();
            }

            if (menu.MenuRect.gameObject.name == "Controls")
            {
                FindControls(menu);
            }

            if (menu.MenuRect.gameObject.name == "pauseMenu")
            {
                FindPause(menu);
                ExitPauseAD();
            }
            if (menu.MenuRect.gameObject.name == "Popup - Gift Popup")
            {
                FindGift(menu);
            }

        }


        /// <summary>
        /// Walks the panel root and every active descendant, hides the children named "moregames "
        /// (with the trailing space) and "RateUs", and swaps four button labels. Once a label has
        /// been replaced it no longer matches, so these changes happen only on the first pass.
        /// </summary>
        public void FindMainMenu(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("主界面" + ts[i].name + i);
                if (ts[i].name == "moregames ")
                {
                    ts[i].gameObject.SetActive(false);
                }
                if (ts[i].name == "RateUs")
                {
                    ts[i].gameObject.SetActive(false);
                }
                // Each comparison re-reads the current text, so a label replaced by one branch is
                // not matched again by a later branch in the same pass.
                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "GARAGE")
                    {
                        ts[i].GetComponent<Text>().text = "车库";
                    }

                    if (ts[i].GetComponent<Text>().text == "More Games")
                    {
                        ts[i].GetComponent<Text>().text = "更多游戏";
                    }

                    // The font size is set to a fixed 60 rather than scaled, so repeated passes
                    // cannot grow it.
                    if (ts[i].GetComponent<Text>().text == "PLAY")
                    {
                        Debug.Log("字体" + ts[i].GetComponent<Text>().fontSize);
                        ts[i].GetComponent<Text>().text = "开始游戏";
                        ts[i].GetComponent<Text>().fontSize = 60;
                        Debug.Log("字体1" + ts[i].GetComponent<Text>().fontSize);
                    }

                    if (ts[i].GetComponent<Text>().text == "RATE ME")
                    {
                        ts[i].GetComponent<Text>().text = "评价";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the settings panel's labels. The back label is matched with its trailing
        /// newline, "BACK\n", and a plain "BACK" would not match.
        /// </summary>
        public void FindSettings(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("设置界面" + ts[i].name + i);
                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "SETTINGS")
                    {
                        ts[i].GetComponent<Text>().text = "设置";
                    }

                    if (ts[i].GetComponent<Text>().text == "Sound")
                    {
                        ts[i].GetComponent<Text>().text = "声音";
                    }

                    if (ts[i].GetComponent<Text>().text == "Music")
                    {
                        ts[i].GetComponent<Text>().text = "音乐";
                    }
                    if (ts[i].GetComponent<Text>().text == "UI sound")
                    {
                        ts[i].GetComponent<Text>().text = "画面声音";
                    }
                    if (ts[i].GetComponent<Text>().text == "Arcade Controls")
                    {
                        ts[i].GetComponent<Text>().text = "操作控制";
                    }

                    if (ts[i].GetComponent<Text>().text == "BACK\n")
                    {
                        ts[i].GetComponent<Text>().text = "返回";
                    }
                }
            }
        }

        /// <summary>
        /// Moves vehicleList to local y -10 and back to local x -380 as absolute values, so
        /// repeated opens give the same layout. The buy button and skin-pack text depend on
        /// AdsHandler.GGInt.
        /// </summary>
        public void FindGarege(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("车库界面" + ts[i].name + i);
                if (ts[i].name == "vehicleList")
                {
                    Debug.Log("位置2" + ts[i].localPosition);
                    ts[i].localPosition = new Vector3(ts[i].localPosition.x, -10, ts[i].localPosition.z);
                    Debug.Log("位置3" + ts[i].localPosition);
                }
                if (ts[i].name == "back")
                {
                    Debug.Log("位置" + ts[i].localPosition);
                    ts[i].localPosition = new Vector3(-380, ts[i].localPosition.y, ts[i].localPosition.z);
                    Debug.Log("位置1" + ts[i].localPosition);
                }

                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "VEHICLE NAME")
                    {
                        ts[i].GetComponent<Text>().text = "车辆名称";
                    }

                    if (ts[i].GetComponent<Text>().text == "Skin not owned!")
                    {
                        ts[i].GetComponent<Text>().text = "未拥有！";

                    }

                    // For GGInt "2", "3" or "4" the label is replaced and its font halved by
                    // integer division (41 becomes 20); once replaced it no longer matches, so the
                    // halving does not repeat. Otherwise the label's parent is scaled to zero,
                    // hidden while still active.
                    if (ts[i].GetComponent<Text>().text == "BUY ME!")
                    {

                        if (AdsHandler.GGInt == "2" || AdsHandler.GGInt == "3" || AdsHandler.GGInt == "4")
                        {
                            ts[i].GetComponent<Text>().text = "免费解锁！";
                            ts[i].GetComponent<Text>().fontSize = ts[i].GetComponent<Text>().fontSize / 2;
                        }
                        else
                        {
                            ts[i].parent.localScale = Vector3.zero;
                        }

                    }
                    // Same GGInt gating as the buy label; outside those values the text object
                    // itself, not its parent, is scaled to zero.
                    if (ts[i].GetComponent<Text>().text == "Buying a skin pack unlocks it for all your vehicles!")
                    {
                        if (AdsHandler.GGInt == "2" || AdsHandler.GGInt == "3" || AdsHandler.GGInt == "4")
                        {
                            ts[i].GetComponent<Text>().text = "点击/观看广告“免费解锁”皮肤！";
                        }
                        else
                        {
                            ts[i].localScale = Vector3.zero;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the skin labels. The ads notice is set to a single space rather than cleared,
        /// which keeps the Text non-empty.
        /// </summary>
        public void FindShop(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("商店界面" + ts[i].name + i);

                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "Skin 1")
                    {
                        ts[i].GetComponent<Text>().text = "皮肤 1";
                    }

                    if (ts[i].GetComponent<Text>().text == "Skin2")
                    {
                        ts[i].GetComponent<Text>().text = "皮肤 2";
                    }
                    if (ts[i].GetComponent<Text>().text == "Skin3")
                    {
                        ts[i].GetComponent<Text>().text = "皮肤 3";
                    }
                    if (ts[i].GetComponent<Text>().text == "SKIN NAME")
                    {
                        ts[i].GetComponent<Text>().text = "皮肤";
                    }
                    if (ts[i].GetComponent<Text>().text == "All purchases remove ads!")
                    {
                        ts[i].GetComponent<Text>().text = " ";
                    }
                }
            }
        }

        /// <summary>
        /// Puts topInfo at local y 300, blanks the TASK LIST heading to a single space and sets its
        /// font to 45, and renames each of the twenty numbered mission labels while keeping the
        /// number.
        /// </summary>
        public void FindMissionSelect(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("关卡选择界面" + ts[i].name + i);
                if (ts[i].name == "topInfo")
                {
                    Debug.Log("位置" + ts[i].localPosition);
                    ts[i].localPosition = new Vector3(ts[i].localPosition.x, 300, ts[i].localPosition.z);
                    Debug.Log("位置1" + ts[i].localPosition);
                }
                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "BUILD!")
                    {
                        ts[i].GetComponent<Text>().text = "进入!";
                    }

                    if (ts[i].GetComponent<Text>().text == "BONUS!")
                    {
                        ts[i].GetComponent<Text>().text = "挑战!";
                    }
                    // The font change applies to the same Text just blanked; it runs only once
                    // because the space no longer matches.
                    if (ts[i].GetComponent<Text>().text == "TASK LIST")
                    {
                        ts[i].GetComponent<Text>().text = " ";
                        Debug.Log("字体大小" + ts[i].GetComponent<Text>().fontSize);
                        ts[i].GetComponent<Text>().fontSize = 45;
                    }

                    if (ts[i].GetComponent<Text>().text == "Mission 1")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 1";
                    }

                    if (ts[i].GetComponent<Text>().text == "Mission 2")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 2";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 3")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 3";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 4")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 4";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 5")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 5";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 6")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 6";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 7")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 7";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 8")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 8";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 9")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 9";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 10")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 10";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 11")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 11";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 12")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 12";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 13")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 13";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 14")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 14";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 15")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 15";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 16")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 16";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 17")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 17";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 18")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 18";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 19")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 19";
                    }
                    if (ts[i].GetComponent<Text>().text == "Mission 20")
                    {
                        ts[i].GetComponent<Text>().text = "关卡 20";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the controls panel's title, mode button labels and instruction sentence; the
        /// sentence must match exactly, including its punctuation.
        /// </summary>
        public void FindControls(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("操作控制界面" + ts[i].name + i);

                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "Controls")
                    {
                        ts[i].GetComponent<Text>().text = "控制";
                    }

                    if (ts[i].GetComponent<Text>().text == "ADVANCE")
                    {
                        ts[i].GetComponent<Text>().text = "高级";
                    }
                    if (ts[i].GetComponent<Text>().text == "Choose your controls. You can always change the controls later in the settings menu.")
                    {
                        ts[i].GetComponent<Text>().text = "选择控制，以后您可以在“设置”菜单中更改操作模式。";
                    }
                    if (ts[i].GetComponent<Text>().text == "ARCADE")
                    {
                        ts[i].GetComponent<Text>().text = "街机";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the pause panel's five labels.
        /// </summary>
        public void FindPause(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("暂停界面" + ts[i].name + i);

                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "PAUSED")
                    {
                        ts[i].GetComponent<Text>().text = "暂停";
                    }

                    if (ts[i].GetComponent<Text>().text == "RESUME")
                    {
                        ts[i].GetComponent<Text>().text = "继续";
                    }
                    if (ts[i].GetComponent<Text>().text == "RESTART")
                    {
                        ts[i].GetComponent<Text>().text = "重玩";
                    }
                    if (ts[i].GetComponent<Text>().text == "SETTINGS")
                    {
                        ts[i].GetComponent<Text>().text = "设置";
                    }
                    if (ts[i].GetComponent<Text>().text == "MAIN MENU")
                    {
                        ts[i].GetComponent<Text>().text = "主菜单";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the single unlock sentence on the gift popup.
        /// </summary>
        public void FindGift(MenuInfo menu)
        {
            Transform[] ts = menu.MenuRect.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("礼物界面" + ts[i].name + i);
                if (ts[i].GetComponent<Text>() != null)
                {
                    Debug.Log("文本" + ts[i].GetComponent<Text>().text);
                    if (ts[i].GetComponent<Text>().text == "You unlocked a skin for this vehicle")
                    {
                        ts[i].GetComponent<Text>().text = "你解锁了这辆车的这款皮肤";
                    }

                }
            }
        }

        /// <summary>
        /// Calls AdsHandler.Instance.AllGGTimeChaPin on every pause-menu open when GGInt is "1" to
        /// "4"; there is no counter here.
        /// </summary>
        public void ExitPauseAD()
        {
            Debug.Log("暂停界面AD");
            if (AdsHandler.GGInt == "1" || AdsHandler.GGInt == "2" || AdsHandler.GGInt == "3" || AdsHandler.GGInt == "4")
            {
                AdsHandler.Instance.AllGGTimeChaPin();
            }


        }

        /// <summary>
        /// Only for GGInt "2", "3" or "4". The PlayerPrefs key "CheKu" toggles 0 to 1 to 0, so
        /// AllGGTimeChaPin runs on every second garage open. PlayerPrefs persists, so the count
        /// carries over between sessions. A stored value other than 0 or 1 stops the calls.
        /// </summary>
        public void ExitCheKuAD()
        {
            Debug.Log("车库界面AD");
            if (AdsHandler.GGInt == "2" || AdsHandler.GGInt == "3" || AdsHandler.GGInt == "4")
            {
                if (PlayerPrefs.GetInt("CheKu", 0) == 0)
                {
                    PlayerPrefs.SetInt("CheKu", 1);

                }
                else if (PlayerPrefs.GetInt("CheKu", 0) == 1)
                {
                    PlayerPrefs.SetInt("CheKu", 0);

                    AdsHandler.Instance.AllGGTimeChaPin();

                }
            }

        }

        /// <summary>
        /// GGInt "1", "2" or "4" use the "GUANQ" toggle, so the call runs on every second
        /// mission-select open. "3" calls on every open. The two branches cannot both run for one
        /// value.
        /// </summary>
        public void ExitLevelAD()
        {
            Debug.Log("选择关卡界面AD");


            if (AdsHandler.GGInt == "1" || AdsHandler.GGInt == "2" || AdsHandler.GGInt == "4")
            {
                if (PlayerPrefs.GetInt("GUANQ", 0) == 0)
                {
                    PlayerPrefs.SetInt("GUANQ", 1);
                }
                else if (PlayerPrefs.GetInt("GUANQ", 0) == 1)
                {
                    PlayerPrefs.SetInt("GUANQ", 0);
                    AdsHandler.Instance.AllGGTimeChaPin();

                }
            }

            if (AdsHandler.GGInt == "3")
            {
                AdsHandler.Instance.AllGGTimeChaPin();
            }



        }

        /// <summary>
        /// For GGInt "1", "2" or "4" the "MAINM" key cycles 0, 1, 2, 0, so AllGGTimeChaPin runs on
        /// every third main-menu open. For "3" the separate "MAINM3" key toggles, so it runs on
        /// every second open. The separate keys keep the two cadences from sharing a count.
        /// </summary>
        public void ExitMainAD()
        {

            Debug.Log("主界面AD");
            if (AdsHandler.GGInt == "1" || AdsHandler.GGInt == "2" || AdsHandler.GGInt == "4")
            {
                if (PlayerPrefs.GetInt("MAINM", 0) == 0)
                {
                    PlayerPrefs.SetInt("MAINM", 1);
                }
                else if (PlayerPrefs.GetInt("MAINM", 0) == 1)
                {
                    PlayerPrefs.SetInt("MAINM", 2);
                }
                else if (PlayerPrefs.GetInt("MAINM", 0) == 2)
                {
                    PlayerPrefs.SetInt("MAINM", 0);
                    AdsHandler.Instance.AllGGTimeChaPin();
                }
            }

            if (AdsHandler.GGInt == "3")
            {
                if (PlayerPrefs.GetInt("MAINM3", 0) == 0)
                {
                    PlayerPrefs.SetInt("MAINM3", 1);
                }
                else if (PlayerPrefs.GetInt("MAINM3", 0) == 1)
                {
                    PlayerPrefs.SetInt("MAINM3", 0);
                    AdsHandler.Instance.AllGGTimeChaPin();
                }
            }


        }
        /// <summary>
        /// Built in Awake: the menu's index in Menus and its MessageMenu component, so MessageBox
        /// can fill the window and open it by index.
        /// </summary>
        protected class MessageWindowsInfo
        {
            public int index;
            public MessageMenu messageMenu;
        }

    }
}
