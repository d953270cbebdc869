/*
 * Drives an Animator by setting a layer's weight and jumping a named state to a stored normalized
 * time on every Update. Setters keep the normalized time within 0..1 and the layer within the
 * animator's layer count. When debugging is on, the inspector's debug fields overwrite the time,
 * weight and speed before each Update. Update does nothing until the instance is enabled, and it
 * can only be enabled once both an animator and a state name are set.
 */
using System;

using UnityEngine;

[Serializable]
public class AnimatorPlayData
{

	/// <summary>
	/// Returns the same value as NormalizedTime.
	/// </summary>
	public float Progress
    {
		get{ return _normalizedTime; }
	}

    #region Constans
    public const float MIN = 0.0f;
    public const float MAX = 1.0f;
	#endregion

	#region Fields

	[SerializeField]
	private bool _isDebugging;
	public bool Debugging { get { return _isDebugging; } }

	[SerializeField]
	private bool _isEnabled;
	public bool IsEnabled { get { return _isEnabled; } }

	[SerializeField]
	private float _normalizedTime;
	public float NormalizedTime { get { return _normalizedTime; } }

	[SerializeField]
	private float _weight;
	public float Weight { get { return _weight; } }

	[SerializeField]
	private float _speed;
	public float Speed { get { return _speed; } }

	[SerializeField]
	private int _layer;
    public int Layer { get { return _layer; } }

	[SerializeField]
	private string _stateName;
	public string StateName { get { return _stateName; } }
	
	/// <summary>
	/// Has no SerializeField, so Unity does not store it; SetLayer needs it set first, because
	/// clamping reads its layerCount.
	/// </summary>
	private Animator _animator;

    [Header("Works only if Debugging is true")]
	[Range(MIN, MAX)]
	[SerializeField]
	private float _debugNormalizedTime;

	[Range(MIN, MAX)]
	[SerializeField]
	private float _debugWeight;

	[SerializeField]
	private float _debugSpeed;
    #endregion

	#region Constructors
	public AnimatorPlayData()
    {

	}

	/// <summary>
	/// The order of setters matters: SetAnimator must run before SetLayer, so the layer can be
	/// clamped against the animator's layer count. The weight and speed are not checked.
	/// </summary>
	public AnimatorPlayData(Animator animator, string stateName, int layer, float normalizedTime, float layerWeight, float speed)
	{
		if (animator == null)
			throw new ArgumentNullException("animator");

		if(stateName == null)
			throw new ArgumentNullException("stateName");

		if(layer < 0 || layer >= animator.layerCount)
			throw new ArgumentOutOfRangeException("layer");

		if(normalizedTime < MIN || normalizedTime > MAX)
			throw new ArgumentOutOfRangeException("normalizedTime");

		SetAnimator(animator);
		SetStateName(stateName);
		SetLayer(layer);
		SetNormalizedTime(normalizedTime);
		SetLayerWeight(layerWeight);
		SetSpeed(speed);

		// The null checks above guarantee an animator and a state name, so a newly built instance
		// always starts enabled.
		_isEnabled	 = CheckReadyState();
	}

	/// <summary>
	/// Runs the full validation again, so copying an instance that has no animator or state name
	/// throws ArgumentNullException.
	/// </summary>
	public AnimatorPlayData(AnimatorPlayData playData) : 
		this(playData._animator, playData._stateName, playData._layer, playData._normalizedTime, playData._weight, playData._speed) { }
	#endregion

	#region Methods 
	public void SetDebugState(bool isDebugging)
    {
		_isDebugging = isDebugging;
	}

	/// <summary>
	/// If the instance is not ready, it throws whichever state is requested, even for false, and
	/// leaves _isEnabled false.
	/// </summary>
	public void SetEnabledState(bool isEnabled)
    {
		_isEnabled = isEnabled;
		if(!CheckReadyState())
        {
			_isEnabled = false;
			throw new Exception("This instance is not ready. The passed Animator or StateName can be null");
		}
	}

	public void SetLayerWeight(float weight)
    {
		_weight = weight;
	}

	public void SetAnimator(Animator animator)
    {
		_animator = animator;
	}

	public void SetSpeed(float speed)
    {
		_speed = speed;
	}

	public void SetNormalizedTime(float normalizedTime)
    {
		_normalizedTime = normalizedTime;
		KeepNormalizedTimeInBounds();
	}


	public void SetLayer(int layer)
    {
		_layer = layer;
		KeepLayerInBounds();
	}

	public void SetStateName(string stateName)
    {
		_stateName = stateName;
	}

	public void Update()
    {
		if (!_isEnabled)
			return;

		if(_isDebugging)
        {
			UpdateDebugValues();
		}

		_animator.SetLayerWeight(_layer, _weight);
		_animator.Play(_stateName, _layer, _normalizedTime);		
	}

	/// <summary>
	/// Example: with step 0.5 and delta 0.1 the time grows by 0.05, so 0.98 becomes 1.03 and is
	/// clamped to 1.
	/// </summary>
	public void UpdateNormalizedTime(float step, float delta)
	{
		_normalizedTime += step * delta;
		KeepNormalizedTimeInBounds();
	}

	private void KeepNormalizedTimeInBounds()
    {
		if(_normalizedTime < MIN)
        {
			_normalizedTime = MIN;
        }

		if(_normalizedTime > MAX)
        {
			_normalizedTime = MAX;
        }
	}

	private void KeepLayerInBounds()
    {
		if(_layer < 0)
        {
			_layer = 0;
        }

		// Example: with layerCount 3, a requested layer of 5 becomes 2.
		if(_layer >= _animator.layerCount)
        {
			_layer = _animator.layerCount - 1;
        }
	}

	/// <summary>
	/// Uses the setters, so the debug time is also clamped to 0..1 at runtime, not only by the
	/// inspector's Range attribute.
	/// </summary>
	private void UpdateDebugValues()
    {
		SetNormalizedTime(_debugNormalizedTime);
		SetLayerWeight(_debugWeight);
		SetSpeed(_debugSpeed);
	}

	private bool CheckReadyState()
    {
		return _animator != null && _stateName != null;
	}
	#endregion

}
