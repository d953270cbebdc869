/*
 * Turns on-screen button state and values pushed through public setters into driving inputs,
 * returned from the GetInput override of CarController. Pushed throttle, brake and steer values
 * are consumed and cleared on each GetInput call, so callers must push them again for as long as
 * they should stay in effect. The press and release handlers track the active steering side and
 * how long it has been held, which scales steering through an animation curve. SetDrivable gates
 * all input and switches the rigidbody between physics-driven and kinematic.
 */
using UnityEngine; 
using System.Collections;

public class AxisCarController : CarController
{

    public bool useSteeringAnimCurve;
    public float maxSteerTime = 1f;
    public AnimationCurve steerSpeedCurve;

    //input for mobile
    bool leftDown;
    bool rightDown;
    bool left = false;
    /// <summary>
    /// Seconds the active side has been held, capped at maxSteerTime and reset on each press or
    /// drivable change.
    /// </summary>
    float curSteerTime = 0f;
    public bool inputEnabled = false;
    float inputSteer;
    float inputThrottle;
    float inputBrake;

    //Input axis name do not modify each other
    public string throttleAxis = "Throttle";
    public string brakeAxis = "Brake";
    public string steerAxis = "Horizontal";
    public string handbrakeAxis = "Handbrake";
    public string clutchAxis = "Clutch";
    public string shiftUpButton = "ShiftUp";
    public string shiftDownButton = "ShiftDown";
    public string startEngineButton = "StartEngine";

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, 
                                     out float clutchInput, out bool startEngineInput,out int targetGear)
    {

        // All outputs start neutral and the gear stays current, so with input disabled the car
        // gets nothing.
        throttleInput = 0f;
        brakeInput = 0f;
        steerInput = 0f;
        handbrakeInput = 0f;
        clutchInput = 0f;
        startEngineInput = false;
        targetGear = drivetrain.gear;


        if (inputEnabled)
		{
			if (useSteeringAnimCurve)
			{
				if (leftDown || rightDown)
				{
					curSteerTime = Mathf.Min(curSteerTime + Time.deltaTime, maxSteerTime);
				}
				else
				{
					curSteerTime = 0f;
				}

				// steerInput is still zero here, so the curve result always applies: with
				// maxSteerTime 1 and left held 0.5 s, steer is minus the curve value at 0.5.
				steerInput = steerInput == 0f ? (left ? -1f : 1f) * steerSpeedCurve.Evaluate(curSteerTime / maxSteerTime) : steerInput;
			}
			else
			{
				steerInput = inputSteer != 0f ? inputSteer : steerInput;
			}

			throttleInput = inputThrottle != 0f ? inputThrottle : throttleInput;
			brakeInput = inputBrake != 0f ? inputBrake : brakeInput;

			inputSteer = 0f;
			inputThrottle = 0f;
			inputBrake = 0f;
		}


    }


	public void SetSteering(float _inputSteer)
    {
        inputSteer = _inputSteer;
    }

    public void SetBrake(float _inputBrake)
    {
        inputBrake = _inputBrake;
    }

    public void SetThrottle(float _inputThrottle)
    {
        inputThrottle = _inputThrottle;
    }


    public void LeftDown()
    {
        leftDown = true;
        left = true;
        curSteerTime = 0f;
    }

    public void RightDown()
    {
        rightDown = true;
        left = false;
        curSteerTime = 0f;
    }

    /// <summary>
    /// Releasing the active side restarts the hold time, and a still-held right button becomes
    /// active.
    /// </summary>
    public void LeftUp()
    {
        leftDown = false;
        if (left)
            curSteerTime = 0f;

        if (rightDown)
            left = false;
    }

    public void RightUp()
    {
        rightDown = false;
        if (!left)
            curSteerTime = 0f;
        if (leftDown)
            left = true;
    }

    public void SetDrivable(bool drivable)
    {
        if (drivable)
        {
            rightDown = false;
            leftDown = false;
            curSteerTime = 0f;
            inputEnabled = true;

            body.constraints = RigidbodyConstraints.None;
            body.isKinematic = false;
        }
        else
        {
            inputEnabled = false;
            rightDown = false;
            leftDown = false;
            curSteerTime = 0f;

            // Undrivable cars become kinematic with X and Z position pinned.
            body.constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ;
            body.isKinematic = true;
        }
    }

    IEnumerator UnfreezeBody()
    {

        yield return new WaitForSeconds(3f);
        body.isKinematic = false;
    }
       
}
