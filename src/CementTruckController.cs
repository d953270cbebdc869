/*
 * Runs a cement truck's operate animation and chute on each input poll. A positive-input button
 * toggles whether the animation at InputData.Index advances. The vehicle action button toggles the
 * tube between 0 and 90 degrees of local yaw. When the tube reaches 90 on its way out, CementStart
 * fires and every effect plays. When it drops back below 90, CementEnd fires and the effects stop.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;

public class CementTruckController :  VehicleAnimationController
{
    [Space(15)]
    public UnityEvent CementStart;
    [Space(15)]
    public UnityEvent CementEnd;

    public AnimationInputData InputData;

    public bool IsStartingAutomaticly;
    
    private float _input;
    private bool _isAnimating = false;
	private AnimatorPlayData _playData;
    private bool finishedCement;

    public Transform cementTube;
    private bool tubeOut;
    public ParticleSystem[] cementFX;
    public float tubeSpeed = 5;

    protected override void Start()
    {
        base.Start();

        // IsStartingAutomaticly decides whether the animation is already running before the first
        // button press.
        _isAnimating = IsStartingAutomaticly;
        finishedCement = false;
        tubeOut = false;
    }

    public void OnCementComplete()
    {  
        finishedCement = true;
    }

	protected override void PollOpperateInputs()
    {
        if (_playData == null)
        {
            // Play data is fetched once, on the first poll, and kept afterwards.
            _playData = _vehicleAnimations.GetPlayData(0);
        }

        PollButtonAction();

        if (_isAnimating)
        {
            // Multiplying by frame time makes the advance per second equal INPUT_UP_VALUE times
            // Speed, whatever the frame rate.
            _input = INPUT_UP_VALUE * InputData.Speed * Time.deltaTime;
        }
        else
        {
            _input = 0;
        }


		_vehicleAnimations.UpdateNormalizedTime(InputData.Index, _input, InputData.Looping);


        if (CrossPlatformInputManager.GetButtonDown(VehicleInputs.VehicleAction.ToString()))
        {
            tubeOut = !tubeOut;
        }

        Vector3 tubeAngle = cementTube.localEulerAngles;

        if (tubeOut && tubeAngle.y != 90)
        {
            // MoveTowards limits the change to tubeSpeed degrees per second, because only y
            // differs between the two vectors. With tubeSpeed 5, a full swing from 0 to 90 takes
            // 18 seconds.
            cementTube.localEulerAngles = Vector3.MoveTowards(cementTube.localEulerAngles, new Vector3(tubeAngle.x, 90, tubeAngle.z), tubeSpeed * Time.deltaTime);
        }
        else if(!tubeOut && tubeAngle.y != 0)
        {
            cementTube.localEulerAngles = Vector3.MoveTowards(cementTube.localEulerAngles, new Vector3(tubeAngle.x, 0, tubeAngle.z), tubeSpeed * Time.deltaTime);
        }

        // tubeAngle holds the angle from before this frame's move. Comparing it with the new angle
        // picks out the single frame in which 90 is crossed, in either direction.
        if (tubeAngle.y < 90 && cementTube.localEulerAngles.y >= 90)
        {
            print("hello cement");
            if (CementStart != null)
            {
                CementStart.Invoke();
            }

            for (int i = 0; i < cementFX.Length; i++)
            {
                cementFX[i].Play();
            }
        }
        else if (tubeAngle.y >= 90 && cementTube.localEulerAngles.y < 90)
        {
            print("goodbye cement");
            if (CementEnd != null)
            {
                CementEnd.Invoke();
            }

            for (int i = 0; i < cementFX.Length; i++)
            {
                cementFX[i].Stop();
            }
        }
	}

    void PollButtonAction()
    {
        bool buttonPositive = CrossPlatformInputManager.GetButtonDown(InputData.PositiveInput.ToString());

        if (buttonPositive)
        {
            _isAnimating = !_isAnimating;
        }
    }
}
