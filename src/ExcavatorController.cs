/*
 * Maps four inputs onto four animation tracks each frame: the two arms and the bucket accept
 * arcade input, the turret only its configured buttons or axis. CheckIfControlling reports control
 * while any of the four deltas is nonzero.
 */
using System;
using UnityEngine;

public class ExcavatorController : VehicleAnimationController
{
	public AnimationInputData Arm1;
	public AnimationInputData Arm2;
	public AnimationInputData Bucket;
	public AnimationInputData TurretRotation;


	public float arm1Input;
	public float arm2Input;

	public float bucketInput;
	public float turretRotationInput;

	protected override void PollOpperateInputs()
	{
		arm1Input = PollAnimationInput(Arm1, true);
		arm2Input = PollAnimationInput(Arm2, true);
		bucketInput = PollAnimationInput(Bucket, true);
		turretRotationInput = PollAnimationInput(TurretRotation);


		_vehicleAnimations.UpdateNormalizedTime(Arm1.Index, arm1Input, Arm1.Looping);
		_vehicleAnimations.UpdateNormalizedTime(Arm2.Index, arm2Input, Arm2.Looping);
		_vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucketInput, Bucket.Looping);
		_vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotationInput, TurretRotation.Looping);
	
	}
	/// <summary>
	/// Overridden with an empty body, so collisions run none of the base handling.
	/// </summary>
	protected override void OnCollisionEnter(Collision col) {
	}

	protected override void CheckIfControlling()
	{
		_isControlling = PollInputs (arm1Input, arm2Input, bucketInput, turretRotationInput);
	}
}
