/*
 * Moves a lift value between 0 and 2 by a fixed step on each tick of the chosen update mode. The
 * range 0..1 drives the weight of mixer 0 and the range 1..2 drives mixer 1, and events fire when
 * the value reaches either end. GoUp, GoDown and ResetToZero only choose the step, and UpdateValue
 * applies it before the base class pushes the weights.
 */
using UnityEngine;
using UnityEngine.Events;

public class ForkLiftAnimations : VehicleAnimationBase
{
	#region Variables
	private const float UP_VALUE 	 = 0.01f;
	private const float DOWN_VALUE 	 = -0.01f;
	private const float ZERO 		 = 0.00f;

	private const float MAX_VALUE 	 = 2.00f;
	private const float ONE 		 = 1.0f;

    [Header("Testing")]
    [SerializeField]
    private float _currentValue;
    private float _updateValue;
    private float _lastValue;
    #endregion

    public UnityEvent OnBeginReached;
    public UnityEvent OnEndReached;

    private void Awake ()
    {
        _animator = this.GetComponent<Animator>();
        Instantiation();

        // Connects mixer 1's playable as an input of mixer 0, the one that is played, so both
        // stages reach the animator; this needs at least two mixers set in the inspector.
        AddInput(0, _mixers[1].Playable);
        Play();
        SetEnabled(isEnabled:true);
    }

    public void GoUp()
    {
        _updateValue = UP_VALUE;
    }

    public void GoDown()
    {
        _updateValue = DOWN_VALUE;
    }

    public void ResetToZero()
    {
        _updateValue = ZERO;
    }

    /// <summary>
    /// Example: an input of 1.4 sets mixer 1 to 0.4 and leaves mixer 0 at its last weight, while
    /// exactly 1 updates neither. Events fire only when the value changes, and the clamp in
    /// UpdateValue makes exact 0 and 2 reachable.
    /// </summary>
    public override void UpdateInput(float input)
    {
        if (input < ONE)
            SetInput(index: 0, input:Mathf.Clamp01(input));

        if (input > ONE)
            SetInput(index: 1, input:Mathf.Clamp01(input - ONE));

         if (input != _lastValue)
        {
            _lastValue = input;

            if (input == ZERO)
                BeginReached();
            if (input == MAX_VALUE)
                EndReached();
        }
    }
	#region MonoBehaviour Implementations

    protected override void Update ()
    {
        if (_updateMode != UpdateMode.Update)
            return;

        UpdateValue();
        base.Update ();
    }

    protected override void LateUpdate ()
    {
        if (_updateMode != UpdateMode.LateUpdate)
            return;

        UpdateValue();
        base.LateUpdate ();
    }

    protected override void FixedUpdate ()
    {
        if (_updateMode != UpdateMode.FixedUpdate)
            return;

        UpdateValue();
        base.FixedUpdate ();
    }

    /// <summary>
    /// The step is applied per tick and is not scaled by time, so going from 0 to 2 at 0.01 takes
    /// 200 ticks, whatever the frame rate.
    /// </summary>
    private void UpdateValue()
    {
        _currentValue += _updateValue;
		_currentValue = Mathf.Clamp(_currentValue, ZERO, MAX_VALUE);
        UpdateInput(_currentValue);
    }
    #endregion

    #region Callbacks

    private void BeginReached()
    {
        if(OnBeginReached != null)
            OnBeginReached.Invoke();
    }

    private void EndReached()
    {
        if(OnEndReached != null)
            OnEndReached.Invoke();
    }
    #endregion
}
