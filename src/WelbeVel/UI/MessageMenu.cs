/*
 * A message window's texts are set through write-only properties, and its two stored callbacks
 * wait for the buttons. Both buttons end in the same close path, which differs only in which
 * callback follows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// A message window of one MessageType. MenuManager.MessageBox fills its texts and callbacks
    /// and opens it; Confirm and Cancel (its buttons) run the callback and close the window.
    /// </summary>
    public class MessageMenu : MonoBehaviour
    {
        [SerializeField]
        private MessageType _messageType;

        public Text MessageText;
        public Text TitelText;

        private Action _onConfirm;
        private Action _onCancel;

        public MessageType MessageType { get { return _messageType; } }

        /// <summary>
        /// The index handed to MenuManager.CloseMenu when the window closes, so it must be set
        /// before Confirm or Cancel is used.
        /// </summary>
        public int MenuIndex { get; set; }

        /// <summary>
        /// Write-only; the text is dropped when MessageText is not assigned.
        /// </summary>
        public string Message
        {
            set
            {
                if (MessageText != null)
                {
                    MessageText.text = value;
                }
            }
        }

        public string Titel
        {
            set
            {
                if (TitelText != null)
                {
                    TitelText.text = value;
                }
            }
        }

        /// <summary>
        /// Replaces both callbacks; a null one means that button only closes the window.
        /// </summary>
        public void Initialize(Action onConfirm, Action onCancel)
        {
            _onConfirm = onConfirm;
            _onCancel = onCancel;
        }

        public void Confirm()
        {
            Close(_onConfirm);
        }

        public void Cancel()
        {
            Close(_onCancel);
        }

        /// <summary>
        /// The window is closed before the callback runs, so the callback sees it already closed.
        /// </summary>
        private void Close(Action callBack)
        {
            MenuManager.Instance.CloseMenu(MenuIndex);
            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
