/*
 * Turns single-finger drags into horizontal and vertical camera values and publishes them through
 * two float events. The horizontal value h builds up while the finger moves and is multiplied by
 * 0.9 every frame. The vertical value is set fresh on each move from the clamped drag. Touches in
 * a bottom band and a top band of the screen are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class TouchCameraOrbit : MonoBehaviour
{
    [System.Serializable]
    public class FloatEvent : UnityEvent<float> {}

    public float horizontalSpeed = 1f;
    public float verticalSpeed = 1f;
    private float h = 0;

    private float v = 0;

    private Vector3 delta = Vector3.zero;

    public int MaxSMoveSpeed = 4;

    private Vector3 lastPos = Vector3.zero;

    private float newHorizontal;

    private float lastHorizontal = -1f;

    public FloatEvent OnHorizontalValueChanged;
    public FloatEvent OnVerticalValueChanged;

    private void OnEnable()
    {
        // 1200 / Screen.width is integer division. A 600-pixel width gives 2, so horizontalSpeed 1
        // becomes 0.5. Any width over 1200 gives 0, the division yields infinity, and the clamp
        // caps it at 1.
        float xRes = 1200 / Screen.width;
        newHorizontal = Mathf.Clamp((horizontalSpeed / xRes), 0.25f, 1f);
    }
    
    private void Update()
    {
        float cooldownPanelSize = Screen.height / 5f;
        
        // The decay happens before the touch checks, so h fades even on frames with no valid
        // touch.
        h *= 0.9f;

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            // On a 1000-pixel-high screen this skips touches below y 200 and, through the next
            // check, above y 910.
            if (touch.position.y < cooldownPanelSize) 
                return;

            if (touch.position.y > (Screen.height - Screen.height / 11))
                return;
            if (touch.phase == TouchPhase.Moved)
            {
                delta = touch.deltaPosition;

                if (delta.y > MaxSMoveSpeed)
                    delta.y = MaxSMoveSpeed;

                if (delta.y < -MaxSMoveSpeed)
                    delta.y = -MaxSMoveSpeed;

                if (delta.x > MaxSMoveSpeed)
                    delta.x = MaxSMoveSpeed;

                if (delta.x < -MaxSMoveSpeed)
                    delta.x = -MaxSMoveSpeed;


                // Only the sign of the drag's x is used. At 60 fps with newHorizontal 0.5, each
                // moved frame adds about 0.83.
                h += (newHorizontal * (Time.deltaTime * 100) * Mathf.Sign(delta.x));

                v = verticalSpeed * delta.y;

                lastHorizontal = Mathf.Sign(delta.y);

                // Events fire only on frames where the touch moved, so the decaying h is not
                // reported after the finger stops.
                if (OnHorizontalValueChanged != null)
                {
                    OnHorizontalValueChanged.Invoke(h);
                }

                if (OnVerticalValueChanged != null)
                {
                    OnVerticalValueChanged.Invoke(v);
                }
            }
        }
    }
}
