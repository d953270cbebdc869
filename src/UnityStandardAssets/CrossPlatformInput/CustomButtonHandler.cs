/*
 * Turns presses of an on-screen button into button-down and button-up calls on the cross-platform
 * input manager, keyed by the vehicleInputs name. When a UIButton sits on the same object, its
 * down and up events drive the input; otherwise the raw pointer handlers do. Disabling sends a
 * button-up so the input isn't left held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelbeVel.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class CustomButtonHandler :
        MonoBehaviour,
        IPointerDownHandler,
        IPointerUpHandler
    {
        public VehicleInputs vehicleInputs;

        protected UIButton button;

        public void Start()
        {
            button = transform.GetComponent<UIButton>();
            if (button != null)
            {
                button.onDown.AddListener(OnButtonDown);
                button.onUp.AddListener(OnnButtonUp);
                // Stays off until the ButtonState callback registered below reports the input as
                // active.
                button.Interactable = false;

                CrossPlatformInputManager.GetActiveCallBack(vehicleInputs.ToString(), ButtonState);
                CrossPlatformInputManager.GetNameCallBack(vehicleInputs.ToString(), ButtonName);
            }
        }

        protected void ButtonName(string value)
        {
            button.Text.text = value;
        }

        protected void ButtonState(bool value)
        {
            button.Interactable = value;
        }

        protected void OnButtonDown()
        {
            CrossPlatformInputManager.SetButtonDown(vehicleInputs.ToString());
        }

        protected void OnnButtonUp()
        {
            CrossPlatformInputManager.SetButtonUp(vehicleInputs.ToString());
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Acts only without a UIButton, so one press isn't reported twice.
            if (button == null)
            {
                CrossPlatformInputManager.SetButtonDown(vehicleInputs.ToString());
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (button == null)
            {
                CrossPlatformInputManager.SetButtonUp(vehicleInputs.ToString());
            }
        }

        void OnDisable()
        {
            OnnButtonUp();
        }
    }
}
