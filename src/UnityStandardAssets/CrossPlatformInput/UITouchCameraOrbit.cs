/*
 * Turns drags on a UI element into virtual input for camera orbiting. A button is held down for
 * the length of the drag, and two axes take the pointer position. Starting and continuing a drag
 * both write the axes, and ending the drag releases the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace UnityStandardAssets.CrossPlatformInput
{
    public class UITouchCameraOrbit : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public void OnBeginDrag(PointerEventData eventData)
        {
            CrossPlatformInputManager.SetButtonDown("CameraTouchBegin");

            // Dividing by screen size puts an on-screen pointer between 0 and 1. Squaring keeps
            // that range but favours the low end, so 0.5 becomes 0.25 and 0.9 becomes 0.81.
            var swipeRot = new Vector2(eventData.position.x/Screen.width, eventData.position.y/Screen.height);
            swipeRot = new Vector2(swipeRot.x * swipeRot.x, swipeRot.y * swipeRot.y);
            CrossPlatformInputManager.SetAxis("CameraOrbitX", swipeRot.x);
            CrossPlatformInputManager.SetAxis("CameraOrbitY", swipeRot.y);
        }
        public void OnDrag(PointerEventData pointerEventData)
        {
            var swipeRot = new Vector2(pointerEventData.position.x / Screen.width, pointerEventData.position.y / Screen.height);
            swipeRot = new Vector2(swipeRot.x * swipeRot.x, swipeRot.y * swipeRot.y);
            CrossPlatformInputManager.SetAxis("CameraOrbitX", swipeRot.x);
            CrossPlatformInputManager.SetAxis("CameraOrbitY", swipeRot.y);
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            // Only the button is released; both axes keep their last values.
            CrossPlatformInputManager.SetButtonUp("CameraTouchBegin");
        }
    }
}
