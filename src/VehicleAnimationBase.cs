/*
 * Base class for vehicle animation components. It keeps an array of AnimationMixer objects, plays
 * mixer 0's playable on the Animator, and on each tick of the chosen update mode pushes every
 * mixer's weight. A subclass must assign _animator, call Instantiation, then Play and SetEnabled;
 * until all of these have run, the update methods do nothing.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Director;

public class VehicleAnimationBase : MonoBehaviour
{
	#region Constans
	private const string LOG_PREFIX 		= "Log";
	private const string LOG_WARNING_PREFIX = "Warning";
	private const string LOG_ERROR_PREFIX   = "Error";
	#endregion

	#region Fields
	[SerializeField]
	protected bool _isDebugging;
	public 	  bool IsDebugging { get { return _isDebugging; } }

	[SerializeField]
	protected bool _isEnabled;
	public 	  bool IsEnabled { get { return _isEnabled; } }

	/// <summary>
	/// Only Instantiation sets this, and it is not serialized.
	/// </summary>
	protected bool _isInstantiated;
	public bool IsInstantiated { get { return _isInstantiated; } }

	[SerializeField]
	protected AnimationMixer[] _mixers;
	public AnimationMixer[] Mixers { get { return _mixers; } }

	/// <summary>
	/// The base class never assigns this; subclasses set it, for example in Awake, before
	/// SetEnabled or Play.
	/// </summary>
	protected Animator _animator;
	public Animator Animator { get { return _animator; } }

	[SerializeField]
	protected UpdateMode _updateMode;
	public UpdateMode UpdateMode  { get { return _updateMode; } }
	#endregion

	#region Methods
	public void SetDebugging(bool isDebugging)
	{
		_isDebugging = isDebugging;
	}

	/// <summary>
	/// Enable the animation behaviour.
	/// </summary>
	/// <param name="isEnabled">The new active state.</param>
	public void SetEnabled(bool isEnabled)
	{
		_isEnabled = isEnabled;
		_animator.Play(string.Empty, 0, 0.5f);
	}

	protected virtual void Instantiation()
	{
		// Each mixer builds its own mixer playable and clip input; a null array throws here.
		foreach(var curr in _mixers)
        {
			curr.Instantiation();
		}

		_isInstantiated = true;
		Log("Is Instantiated");
	}

	protected virtual void Instantiation(AnimationClip[] clips)
	{
		// Replaces any existing array with one mixer per clip, in the same order.
		_mixers = new AnimationMixer[clips.Length];

		for(int i = 0; i < clips.Length; i++)
		{
			var clip = clips[i];
			var mixer = new AnimationMixer(clip);
			_mixers[i] = mixer;
		}

		Instantiation();
	}

	protected virtual void Instantiation(AnimationMixer[] mixers)
    {
		_mixers = mixers;
		Instantiation();
	}

	protected virtual void Play()
	{
		// Only mixer 0 is played, so other mixers reach the animator only if they are connected
		// into it as inputs.
		Play(_mixers[0].Playable);
	}

	protected virtual void AddInput(int index, AnimationPlayable source)
	{
		if (!CheckIndex(index))
			return;

		_mixers[index].AddInput(source);
	}

	public virtual void UpdateInput(float input) { }

	/// <summary>
	/// Sets the input for the given input Array.
	/// If applyIndexAsInput is set true the index will also be used as input index for the SetInput call.
	/// Otherwise 0 will be used as index.
	/// </summary>
	protected virtual void SetInput(int index, float input, bool applyIndexAsInput = false)
    {
		// An out-of-range index, or a null array, is ignored silently. Example: SetInput(1, 0.3)
		// sets input slot 0 of mixer 1 to 0.3; with applyIndexAsInput it sets slot 1.
		if (!CheckIndex(index))
			return;

		_mixers[index].SetInput(applyIndexAsInput ? index : 0, input);
	}

	protected void Log(string message)
	{
		if(_isDebugging)
        {
			Debug.Log("<color=green>" + this + " - Log : " + message + "</color>");
		}
	}	

	protected void LogWarning(string message)
	{
		if(_isDebugging)
        {
			Debug.LogWarning("<color=yellow>" + this + " - Log : " + message + "</color>");
		}
	}

	protected void LogError(string message)
	{
		if(_isDebugging)
        {
			Debug.LogError("<color=red>" + this + " - Log : " + message + "</color>");
		}
	}
	#endregion

	
	#region Protected API
	protected bool CheckIndex(int index)
    {
		return _mixers != null ? index >= 0 && index < _mixers.Length : false;
	}
	#endregion

	#region Private API
	private void Play(Playable playable)
	{
		_animator.Play(playable);
	}

	protected virtual void FixedUpdate()
    {
		// All three update methods follow the same pattern, and only the one that matches
		// _updateMode does work, so weights are applied once per tick.
		if (_updateMode != UpdateMode.FixedUpdate)
			return;

		if (!CheckIfReady())
			return;

		foreach(var animMix in _mixers)
        {
			animMix.Update();
		}
	}

	protected bool CheckIfReady()
    {
		if(!_isEnabled || !_isInstantiated || _mixers == null)
        {
			return false;
        }

		return true;
	}

	protected virtual void LateUpdate()
    {
		if (_updateMode != UpdateMode.LateUpdate)
			return;

		if (!CheckIfReady())
			return;

		foreach(var animMix in _mixers)
        {
			animMix.Update();
		}
	}

	protected virtual void Update()
    {
		if (_updateMode != UpdateMode.Update)
			return;

		if (!CheckIfReady())
			return;

		foreach(var animMix in _mixers)
        {
			animMix.Update();
		}
	}
	#endregion
}
