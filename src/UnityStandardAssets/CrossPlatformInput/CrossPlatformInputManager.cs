using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// The virtual axes and buttons that the on-screen controls set and the vehicles read, by name.
    /// A button's down and up are seen in the frame after the one they were set in. The game adds
    /// an active state and a display name per button, handed to the callbacks of its handlers.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        private static Dictionary<string, VirtualAxis> _axes = new Dictionary<string, VirtualAxis>();
        private static Dictionary<string, VirtualButton> _buttons = new Dictionary<string, VirtualButton>();

        public static float GetAxis(string name)
        {
            return Axis(name).GetValue;
        }

        public static void SetAxis(string name, float value)
        {
            Axis(name).Update(value);
        }

        public static bool GetButton(string name)
        {
            return Button(name).GetButton;
        }

        public static bool GetButtonDown(string name)
        {
            return Button(name).GetButtonDown;
        }

        public static bool GetButtonUp(string name)
        {
            return Button(name).GetButtonUp;
        }

        public static void SetButtonDown(string name)
        {
            Button(name).Pressed();
        }

        public static void SetButtonUp(string name)
        {
            Button(name).Released();
        }

        /// <summary>
        /// Tells the button's handlers whether it can be used.
        /// </summary>
        public static void SetActive(string name, bool active)
        {
            var button = Button(name);
            button.Active = active;
            if (button.OnActive != null)
            {
                button.OnActive(active);
            }
        }

        /// <summary>
        /// Tells the button's handlers the label to show.
        /// </summary>
        public static void SetName(string name, string displayName)
        {
            var button = Button(name);
            button.DisplayName = displayName;
            if (button.OnName != null)
            {
                button.OnName(displayName);
            }
        }

        /// <summary>
        /// Registers a handler of the button's active state; it hears the current state at once.
        /// </summary>
        public static void GetActiveCallBack(string name, Action<bool> callBack)
        {
            var button = Button(name);
            button.OnActive += callBack;
            callBack(button.Active);
        }

        /// <summary>
        /// Registers a handler of the button's label; it hears the label at once if one was set.
        /// </summary>
        public static void GetNameCallBack(string name, Action<string> callBack)
        {
            var button = Button(name);
            button.OnName += callBack;
            if (button.DisplayName != null)
            {
                callBack(button.DisplayName);
            }
        }

        private static VirtualAxis Axis(string name)
        {
            VirtualAxis axis;
            if (!_axes.TryGetValue(name, out axis))
            {
                axis = new VirtualAxis();
                _axes.Add(name, axis);
            }
            return axis;
        }

        private static VirtualButton Button(string name)
        {
            VirtualButton button;
            if (!_buttons.TryGetValue(name, out button))
            {
                button = new VirtualButton();
                _buttons.Add(name, button);
            }
            return button;
        }

        public class VirtualAxis
        {
            private float _value;

            public void Update(float value)
            {
                _value = value;
            }

            public float GetValue
            {
                get { return _value; }
            }
        }

        /// <summary>
        /// Held from a press to its release. The press and the release are each seen, as down and
        /// as up, in the frame after the one they came in.
        /// </summary>
        private class VirtualButton
        {
            private bool _held;
            private int? _pressFrame;
            private int? _releaseFrame;

            public bool Active = true;
            public string DisplayName;
            public Action<bool> OnActive;
            public Action<string> OnName;

            public void Pressed()
            {
                // A press while held is not a new press.
                if (_held)
                {
                    return;
                }
                _held = true;
                _pressFrame = Time.frameCount;
            }

            public void Released()
            {
                _held = false;
                _releaseFrame = Time.frameCount;
            }

            public bool GetButton
            {
                get { return _held; }
            }

            public bool GetButtonDown
            {
                get { return _pressFrame + 1 == Time.frameCount; }
            }

            public bool GetButtonUp
            {
                get { return _releaseFrame + 1 == Time.frameCount; }
            }
        }
    }
}
