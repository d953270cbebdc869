/*
 * Maps arm, bucket and loader-movement inputs, all arcade-capable, onto their animation tracks
 * each frame; the loader counts as controlled while any of the three deltas is nonzero.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LoaderController : VehicleAnimationController
{
	public AnimationInputData Arm;
	public AnimationInputData Bucket;
	public AnimationInputData LoaderMovement;

	public float armInput;
	public float bucketInput;
	public float loaderInput;

	protected override void PollOpperateInputs()
	{
		armInput = PollAnimationInput(Arm, true);
		bucketInput = PollAnimationInput(Bucket, true);
		// In arcade mode all three read the same Loader axis, each gated by its own ArcadeTime.
		loaderInput = PollAnimationInput(LoaderMovement, true);

		_vehicleAnimations.UpdateNormalizedTime(Arm.Index, armInput, Arm.Looping);
		_vehicleAnimations.UpdateNormalizedTime(Bucket.Index, bucketInput, Bucket.Looping);
		_vehicleAnimations.UpdateNormalizedTime(LoaderMovement.Index, loaderInput, LoaderMovement.Looping);
	}

	protected override void CheckIfControlling ()
	{
		_isControlling = PollInputs (armInput, bucketInput, loaderInput);
	}
}
