/*
 * A bundle of animation input settings: a clip index, a playback speed, looping and axis flags, an
 * arcade time, and a positive and a negative VehicleInputs value. Values are set either in the
 * Unity inspector, through the serialized private fields, or through the constructor. The getters
 * only read them, so code cannot change an instance after it is built.
 */
using System;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Serializable together with SerializeField lets Unity store and edit the private fields even
/// though there are no setters.
/// </summary>
[Serializable]
public struct AnimationInputData
{

	[SerializeField]
	private int _index;
	public int Index
    {
        get { return _index; }
    }

	[SerializeField]
	private float _speed;
	public float Speed
    {
        get { return _speed; }
    }

	[SerializeField]
	private bool _looping;
	public bool Looping
    {
        get { return _looping; }
    }

	[SerializeField]
	private bool _useAxis;
	public bool UseAxis
    {
        get { return _useAxis; }
    }

    /// <summary>
    /// The header only groups this field in the inspector and has no effect at runtime.
    /// </summary>
    [Header("Arcade timeLine")]
    [SerializeField]
    private float _arcadeTime;
    public float ArcadeTime
    {
        get { return _arcadeTime; }
    }

    [SerializeField]
	private VehicleInputs _positiveInput;
	public VehicleInputs PositiveInput
    {
        get { return _positiveInput; }
    }

	[SerializeField]
	private VehicleInputs _negativeInput;
	public VehicleInputs NegativeInput
    {
        get { return _negativeInput; }
    }

	/// <summary>
	/// arcadeTime sets ArcadeTime.
	/// </summary>
	public AnimationInputData(int index, float speed, bool looping, bool useAxis, VehicleInputs positiveInput, VehicleInputs negativeInput, float arcadeTime)
	{
		_index 		   = index;
		_speed 		   = speed;
		_looping 	   = looping;
		_useAxis 	   = useAxis;
		_positiveInput = positiveInput;
		_negativeInput = negativeInput;
        _arcadeTime = arcadeTime;
    }
}
