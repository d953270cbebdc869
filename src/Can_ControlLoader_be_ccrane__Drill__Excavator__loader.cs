using System;
using UnityEngine;
using WelbeVel.Events.Api;

/// <summary>
/// Per-part input settings; Index selects which VehicleAnimations slot the input drives.
/// </summary>
[Serializable]
public class AnimationInputData
{
	public float Speed;
	public bool UseXYZ;
	public  Vector3 Axis;
	public Keys PositiveInput;
	public Keys NegativeInput;
	public float ArcadeTime;
	public bool UseAxis;
	public TwoInputAction InputType;
	public int Index;
	public bool Looping;
}

public enum TwoInputAction{Single, Double}
