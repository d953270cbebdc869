/*
 * Maps a dragged on-screen stick to one or two cross-platform input axes. A press sets the centre
 * from the object's position; each drag clamps the stick's offset to a circle of MovementRange
 * pixels, then UpdateAxes turns the offset into axis values between -1 and 1 with a deadzone.
 * Optional highlight images fade in with the deflection. Releasing or disabling sets the axes back
 * to zero.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class CustomJoystick :
        MonoBehaviour,
        IPointerDownHandler,
        IPointerUpHandler,
        IDragHandler
    {
        /// <summary>
        /// Read as a fraction of screen height: Start multiplies it by Screen.height, e.g. 0.2 on a
        /// 1080-pixel screen gives 216 pixels.
        /// </summary>
        public float MovementRange = 100;

        public enum AxisOption
        {
            // Options for which axes to use
            Both, // Use both
            OnlyHorizontal, // Only horizontal
            OnlyVertical // Only vertical
        }

        public float deadzone;
        public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
        public VehicleInputs horizontalAxisName; // The name given to the horizontal axis for the cross platform input
        public VehicleInputs verticalAxisName; // The name given to the vertical axis for the cross platform input
        private Vector3 startPos;
        public Color highlightColor = Color.white;
        private Vector3 initTouchPos;
        public Transform stickMovement;
        public bool useHighlights;
        public Image highlightUp;
        public Image highlightDown;
        public Image highlightLeft;
        public Image highlightRight;


        private bool useX; // Toggle for using the x axis
        private bool useY; // Toggle for using the Y axis
        public bool invertX = false;
        public bool invertY = false;


        // A reference to the virtual axes as they are in the transform
        private CrossPlatformInputManager.VirtualAxis horizontalVirtualAxis;
        private CrossPlatformInputManager.VirtualAxis verticalVirtualAxis;



        void Start()
        {
            // Runs once; the product is the pixel radius used by both clamping and scaling.
            MovementRange *= Screen.height;
            startPos = transform.position;

            CreateVirtualAxes();
        }


        void UpdateAxes(Vector3 value)
        {
            // The offset is centre minus stick, so moving right gives a negative x; flipping y
            // makes upward positive.
            var joystickValue = startPos - value;
            joystickValue.y = -joystickValue.y;
            // Scales to at most 1 in length because the stick is clamped to MovementRange, e.g.
            // 108 pixels left of centre with a 216-pixel range gives x = 0.5.
            joystickValue /= MovementRange;

            if (useX)
            {
                // Readings of the deadzone or less send exactly 0, e.g. 0.05 with deadzone 0.1.
                if (Mathf.Abs(joystickValue.x) > deadzone)
                {
                    CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), invertX ? -joystickValue.x : joystickValue.x);
                }
                else
                {
                    CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0f);
                }

                if (useHighlights)
                {
                    // Alpha equals the deflection, so left lights for positive x (stick left of
                    // centre) and right for negative x.
                    highlightLeft.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, joystickValue.x > 0 ? Math.Abs(joystickValue.x) : 0);
                    highlightRight.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, joystickValue.x < 0 ? Math.Abs(joystickValue.x) : 0);
                }
            }
            if (useY)
            {
                if (Mathf.Abs(joystickValue.y) > deadzone)
                {
                    CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), invertY ? -joystickValue.y : joystickValue.y);
                }
                else
                {
                    CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), 0f);
                }

                if (useHighlights)
                {
                    highlightUp.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, joystickValue.y > 0 ? Math.Abs(joystickValue.y) : 0);
                    highlightDown.color = new Color(highlightColor.r, highlightColor.g, highlightColor.b, joystickValue.y < 0 ? Math.Abs(joystickValue.y) : 0);
                }
            }
        }


        void CreateVirtualAxes()
        {
            // set axes to use
            useX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            // Until Start runs both are false, so UpdateAxes and OnDisable touch no axis.
            useY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
        }


        public void OnDrag(PointerEventData data)
        {
            var newPos = Vector3.zero;

            // Unused axes keep a zero offset, and whole-pixel truncation drops fractional
            // movement.
            if (useX)
                newPos.x = (int)(data.position.x - startPos.x);

            if (useY)
                newPos.y = (int)(data.position.y - startPos.y);

            // ClampMagnitude keeps diagonal drags on a circle, e.g. offset (300,400) with range
            // 200 becomes (120,160).
            stickMovement.position = Vector3.ClampMagnitude(new Vector3(newPos.x, newPos.y, newPos.z), MovementRange) + startPos;
            UpdateAxes(stickMovement.position);
        }

        public void OnPointerUp(PointerEventData data)
        {
            stickMovement.position = startPos;
            // Centring gives a zero offset, which sets both axes to 0 and clears the highlights.
            UpdateAxes(startPos);
        }


        public void OnPointerDown(PointerEventData data)
        {
            // Re-reads the centre on each press, so a joystick moved since Start still centres
            // correctly.
            startPos = transform.position;
            var newPos = new Vector3(data.position.x - startPos.x, data.position.y - startPos.y);
            stickMovement.position = Vector3.ClampMagnitude(new Vector3(newPos.x, newPos.y, newPos.z), MovementRange) + startPos;

            UpdateAxes(stickMovement.position);
        }


        void OnDisable()
        {
            // reset the joystick axes of the cross platform input
            if (useX)
            {
                // Zeroes the axes so a held value doesn't persist after the joystick is hidden.
                CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0f);
            }
            if (useY)
            {
                CrossPlatformInputManager.SetAxis(verticalAxisName.ToString(), 0f);
            }
        }
    }
}
