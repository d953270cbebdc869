/*
 * Turns the presses and releases the EventSystem reports on this object into the onDown and onUp
 * UnityEvents, both gated by the one serialized _interactable flag that the Interactable property
 * reads and writes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WelbeVel.UI
{
    /// <summary>
    /// A button that reports presses (onDown) and releases (onUp) while it is interactable, with
    /// its label.
    /// </summary>
    public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public Text Text;

        [SerializeField]
        private bool _interactable = true;

        public bool Interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (_interactable)
            {
                onDown.Invoke();
            }
        }

        /// <summary>
        /// The flag is checked again on release, so clearing it between press and release fires
        /// onDown without a matching onUp.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (_interactable)
            {
                onUp.Invoke();
            }
        }
    }
}
