/*
 * Orbits this transform around a target using the virtual axes CameraOrbitX and CameraOrbitY. The
 * rotation is applied only while TouchDown has been called and TouchUp has not. Update turns the
 * change in each axis into yaw and pitch momentum. LateUpdate applies that momentum around the
 * target and lets it decay toward zero. Pitch is kept inside a window of below 80 degrees or above
 * 350, and the flags minX and maxX let a stopped camera move back out of a limit.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TouchOrbit : MonoBehaviour
{

    public Transform target;

    public float rotationSpeedY;
    public float rotationSpeedX;

    public float rotationDecayY;
    public float rotationDecayX;
    private float lastX;
    private float lastY;

    private float curX;
    private float curY;
    private bool touchDown = false;
    private bool fastDecayX;
    private bool fastDecayY;
    public float fastDecayFactor = 10;
    private float rotateFactorY;
    private float rotateFactorX;
    private bool maxX;
    private bool minX;

    void OnEnable()
    {
        if (!target)
        {
            // Without an assigned target, the main camera's transform is used.
            target = Camera.main.transform;
        }
    }

    void Update()
    {

        // The axes are read even when no touch is active, so TouchDown can snapshot up-to-date
        // values as the baseline.
        curX = CrossPlatformInputManager.GetAxis("CameraOrbitX");
        curY = CrossPlatformInputManager.GetAxis("CameraOrbitY");

        if (touchDown == false)
        {
            return;
        }
        
        if (curX != lastX)
        {
            // Only the change since the previous frame is added, so holding an axis still adds
            // nothing. The TouchDown snapshot keeps the first frame from adding a jump left over
            // from an earlier drag.
            rotateFactorY += (curX - lastX);
        }

        if (curY != lastY)
        {
            // The subtraction inverts vertical input, so pushing the axis up gives negative pitch
            // momentum.
            rotateFactorX -= (curY - lastY);
        }

        lastX = curX;
        lastY = curY;
    }

    public void TouchDown()
    {
        touchDown = true;
        lastX = curX;
        lastY = curY;
        Debug.Log("Touch Down");
    }

    public void TouchUp()
    {
        touchDown = false;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            // Yaw spins around world up through the target point and has no limit.
            transform.RotateAround(target.position, Vector3.up, rotationSpeedY * rotateFactorY * Time.deltaTime);

            if(rotateFactorX>0)
            {
                // Positive momentum raises eulerAngles.x. For example, at x 82 with positive
                // momentum, neither test passes, so maxX is set and the momentum is zeroed. A
                // later negative push then goes through because maxX is set.
                if (transform.eulerAngles.x < 80||minX)
                {
                    // The flag is used once, then cleared, so the escape is allowed for a single
                    // frame.
                    minX = false;
                    transform.RotateAround(target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
                }
                else
                {
                    if (transform.eulerAngles.x > 350)
                    {
                        transform.RotateAround(target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
                    }
                    else
                    {
                        maxX = true;
                        rotateFactorX = 0;
                    }
                }
            }

            if (rotateFactorX < 0)
            {
                // Mirror of the positive case. Negative momentum is allowed near 360, or once when
                // maxX was set at the upper stop.
                if (transform.eulerAngles.x > 350||maxX)
                {
                    maxX = false;
                    transform.RotateAround(target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
                }
                else
                {
                    if (transform.eulerAngles.x < 80)
                    {
                        transform.RotateAround(target.position, transform.right, rotationSpeedX * rotateFactorX * Time.deltaTime);
                    }
                    else
                    {
                        minX = true;
                        rotateFactorX = 0;
                    }
                }
            }

            // Whenever pitch ends up between 90 and 350, both flags are set so the next push in
            // either direction is applied and can bring it back into the window.
            if (transform.eulerAngles.x > 90)
            {
                if (transform.eulerAngles.x < 350)
                {
                    maxX = true;
                }
            }

            if (transform.eulerAngles.x < 350)
            {
                if (transform.eulerAngles.x > 90)
                {
                    minX = true;
                }
            }

            print(transform.eulerAngles);

            // Lerp with t equal to decay times delta time removes that fraction each frame. For
            // example, decay 5 at 0.02 s removes 10 percent per frame, and t of 1 or more stops
            // the rotation at once.
            rotateFactorX = Mathf.Lerp(rotateFactorX, 0, rotationDecayX*Time.deltaTime);
            rotateFactorY = Mathf.Lerp(rotateFactorY, 0, rotationDecayY*Time.deltaTime);
        }
    }
}
