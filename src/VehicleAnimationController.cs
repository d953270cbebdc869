/*
 * Base for vehicles whose parts are animation tracks: each Update runs the base controls, then
 * PollOpperateInputs to advance the tracks, then CheckIfControlling, and subclasses override both.
 * The PollAnimationInput helpers turn a button pair or an axis into a per-frame normalized-time
 * delta, or, in arcade mode, one shared axis gated by a hold timer.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VehicleAnimationController : VehicleCommonControls
{
	public const float INPUT_UP_VALUE = 0.1f;
    public const float INPUT_DOWN_VALUE = -0.1f;
	public const float INPUT_RESET_VALUE = 0f;

	public float maxTime = 3;

	protected int _lastAxis = 0;
	protected float _timeLine = 0;
	protected int _timeLineFrame = -1;
	protected int _controllType = 0;
	[SerializeField]
	protected VehicleAnimations _vehicleAnimations;

	protected virtual void Awake()
	{
		
		if (_vehicleAnimations == null) {
			_vehicleAnimations = GetComponent<VehicleAnimations> ();
		}
		VehicleControllerEvents.OnToggleArcadeControls += OnToggleArcadeControls;
		// PlayerPrefs returns 0 for a missing Arcade key, and 0 selects arcade input.
		OnToggleArcadeControls (PlayerPrefs.GetInt("Arcade"));
	}
	protected virtual void OnDestroy()
	{
		// Unsubscribing from the static event stops it from calling a destroyed controller.
		VehicleControllerEvents.OnToggleArcadeControls -= OnToggleArcadeControls;
	}
	protected virtual void OnToggleArcadeControls(int controllType)
	{
		_controllType = controllType;
	}
    protected override void Update () {
        base.Update();

		PollOpperateInputs ();

		CheckIfControlling ();
	}

	protected virtual void PollOpperateInputs()
	{
	}

	protected virtual void CheckIfControlling()
	{
	}

	protected bool PollInputs(params float[] inputs)
	{
		bool result = false;
		// Any nonzero delta means controlled; an empty list means not.
		if(inputs.Length == 0)
		{
			return result;
		}
		for(int i = 0; i < inputs.Length; i++)
		{
			float axis = inputs[i];
			if(axis != 0)
			{
				result = true;
			}
		}
		return result;
	}

    protected float ArcadeInput(AnimationInputData inputData)
    {
        // Casting to int truncates, so only a full deflection of ±1 records a direction; a new
        // direction resets the timer, while 0.7 neither resets it nor records a direction.
        float axis = CrossPlatformInputManager.GetAxis(VehicleInputs.Loader.ToString());


        // reset time line
		if((int)axis != _lastAxis && (int)axis != 0)
		{
			_timeLine = 0;
		}

		// set last axis
		if((int)axis != 0) 
		{
			_lastAxis = (int)Mathf.Sign(axis);
		}

        // Advanced once per frame, however many parts read it.
        if (_timeLineFrame != Time.frameCount)
        {
            _timeLineFrame = Time.frameCount;
            _timeLine = Mathf.Clamp(_timeLine + Mathf.Abs(axis) * Time.deltaTime,0, maxTime);
        }

        // A part moves only after the axis has been held longer than its ArcadeTime, such as 0.5 s
        // at full deflection; the timer caps at maxTime.
        var useTime = (_timeLine > inputData.ArcadeTime) ? 1 : 0;

        float value = 0;
        if (CheckAllowedControl(VehicleControlType.Opperatable))
        {
           // Unlike the button path, no 0.1 factor applies: full axis at speed 2 and 0.02 s gives
           // 0.04.
           value = CrossPlatformInputManager.GetAxis(VehicleInputs.Loader.ToString()) * useTime * inputData.Speed * Time.deltaTime;
        }

        return value;
    }

    protected float PollAnimationInput(AnimationInputData inputData, bool supportArcadecontrols = false)
    {
		// Arcade input applies only in arcade mode and for parts that opt in; otherwise UseAxis
		// picks the axis on PositiveInput or the button pair.
		if (_controllType == 0) {
			if (supportArcadecontrols) {
				return ArcadeInput (inputData);
			}
		}

        return (inputData.UseAxis) ? PollAnimationInput(inputData.Speed, inputData.PositiveInput.ToString()) : PollAnimationInput(inputData.Speed, inputData.PositiveInput.ToString(), inputData.NegativeInput.ToString());
    }

	protected virtual float PollAnimationInput(float speed, string axisName)
	{
		float value = 0;
		// Check if the vehicle is allowed to be controled
		if (CheckAllowedControl (VehicleControlType.Opperatable)) {
			value = CrossPlatformInputManager.GetAxis (axisName) * speed * Time.deltaTime;
		}
		return value;

	}

	protected float PollAnimationInput(float speed, string positiveName, string negativeName, bool useAxis = false)
	{

		float value = 0;

		// Get up and down inputs
		bool up = CrossPlatformInputManager.GetButton(positiveName);
		bool down = CrossPlatformInputManager.GetButton(negativeName);

		// Check if the vehicle is allowed to be controled
		if (CheckAllowedControl(VehicleControlType.Opperatable))
        {
            if (up)
			{ 
				// Speed 2 at 0.02 s gives 0.004; down is set last, but the check below zeroes the
				// value when both buttons are pressed.
				value = INPUT_UP_VALUE * speed * Time.deltaTime;
			}
			if (down)
			{ 
				value = INPUT_DOWN_VALUE * speed * Time.deltaTime;
			}
		}
		// Sanity check if both are pressed
		if ( (up && down != false) || (!up && !down))
		{ 
			value = 0;
		}
		return value;
	}
}
