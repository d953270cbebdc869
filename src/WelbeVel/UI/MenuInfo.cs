using System;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.UI
{
    /// <summary>
    /// One menu of the MenuManager: its id, its rect, the time scale while it is open, its state
    /// and the events fired when it opens, closes or is disabled behind a child.
    /// </summary>
    [Serializable]
    public class MenuInfo
    {
        public string Id;
        public RectTransform MenuRect;
        public float TimeScale = 1f;
        public UnityEvent MenuOpen;
        public UnityEvent MenuClosed;
        public UnityEvent MenuDisable;

        public MenuState MenuState { get; set; }
    }
}
