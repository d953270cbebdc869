/*
 * Drives a crane whose arm angle, arm extension and turret are animation tracks advanced from
 * input, while the hook is a separate physics body spawned from a prefab and tied to the crane by
 * a ConfigurableJoint. Awake builds the hook, then the joint, then the audio sources. Each Update
 * the base class polls the three tracks and this class then sets their sounds. Each LateUpdate,
 * RopeControll changes the rope length within a limit measured by raycasts, and ShowCrossIcon
 * places two aiming markers. The action button toggles the CraneHook between hooked and unhooked.
 */
using UnityEngine;
using System;

using UnityStandardAssets.CrossPlatformInput;


public class CraneController : VehicleAnimationController
{

	/// <summary>
	/// Pairs a clip with an audio source and two pitch ranges: one used when the summed input axis
	/// is negative, one when it is positive.
	/// </summary>
	[System.Serializable]
	public class AudioSettings
	{
		public AudioSource AudioSource;
		public AudioClip clip;
		public float MaxPitchUp = 1f;
		public float MinPitchUp = 1f;
		public float MaxPitchDown = 1f;
		public float MinPitchDown = 1f;
	}


	[Header("Crane Info")]
	public Transform CablesStartLocation;
	public Transform HookBone;
	public Vector3 HookBoneRotationOffset;
	public Vector3 HookBoneDefaultRotation = new Vector3(-90, -90, 0);
	public float MaxcableLength;
	public float CableOffset = 0.5f;
	public bool ShowDebug;

	public LayerMask CableMask;


	[Header("Icon")]
	public SpriteRenderer HookCrossIcon;
	public SpriteRenderer AimCrossIcon;
	public Vector3 CrossRotationOffset;
	public LayerMask AimCrossMask;
	public float CrossHeightOffset;
	public Color HitColor = Color.green;
	public Color DefaultColor = Color.red;
	[Header("Audio")]
	public AudioSettings AudioSourceArmAnge;
	public AudioSettings AudioSourceArmExtent;
	public AudioSettings AudioSourceTurret;
	public AudioSettings AudioSourceRope;

	[Header ("Prefab")]
	public GameObject CraneHookPrefab;

	[Header ("Animation Input")]
	public AnimationInputData ArmAngle;
	public AnimationInputData ArmExtent;
	public AnimationInputData HookExtent;
	public AnimationInputData TurretRotation;

	protected ConfigurableJoint joint;

	/// <summary>
	/// Rope length in the hook's joint space, accumulated from hook-extent input and clamped each
	/// LateUpdate to between zero and the measured limit.
	/// </summary>
	protected float hookLoc;

	protected CraneHook craneHook;



	/// <summary>
	/// Last polled per-frame deltas for the three animated parts, kept so CheckIfControlling reads
	/// the same frame's values.
	/// </summary>
	private float armAngeInput = 0;
	private float armExtentInput = 0;
	private float turretRotationInput = 0;

	protected override void Awake ()
	{
		base.Awake ();

		// The hook must exist before CreateJoint, which connects the joint to the hook's
		// Rigidbody.
		craneHook = CreateHook();
		craneHook.OnCraneObjectiveHit += OnCraneObjectiveHit;
		CreateJoint();
		CreateAudio ();
	}

	protected void CreateAudio()
	{
		CreateAudioSource (AudioSourceArmExtent, "AudioSourceArmExtent");
		CreateAudioSource (AudioSourceArmAnge, "AudioSourceArmAnge");
		CreateAudioSource (AudioSourceTurret, "AudioSourceTurret");
		CreateAudioSource (AudioSourceRope, "AudioSourceRope");
	}


	protected void CreateAudioSource(AudioSettings audioSettings, string name)
	{
		// Without a clip the AudioSource stays unset, and every PlayAudio call for these settings
		// returns early.
		if (audioSettings.clip == null) {
			return;
		}
		// When no source is assigned, a child object at the crane's origin gets a fully 3D source
		// (spatialBlend 1).
		if (audioSettings.AudioSource == null) {
			GameObject g = new GameObject (name);
			g.transform.parent = this.transform;
			g.transform.localPosition = Vector3.zero;
			audioSettings.AudioSource = g.AddComponent<AudioSource> ();
			audioSettings.AudioSource.spatialBlend = 1;
			audioSettings.AudioSource.spread = 8;
		}

		audioSettings.AudioSource.clip = audioSettings.clip;
		// Stopped so the sound starts only once PlayAudio sees input.
		audioSettings.AudioSource.Stop ();
	}

	/// <summary>
	/// Adds the joint to the crane's own object, with all three linear motions and angular X locked
	/// and the other angular axes left at their defaults.
	/// </summary>
	protected void CreateJoint()
	{
		joint = gameObject.AddComponent<ConfigurableJoint> ();
		joint.connectedBody = craneHook.Rigidbody;
		joint.connectedAnchor = new Vector3(0, 2, 0);
		joint.xMotion = ConfigurableJointMotion.Locked;
		joint.yMotion = ConfigurableJointMotion.Locked;
		joint.zMotion = ConfigurableJointMotion.Locked;
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		// Automatic configuration is off so the connectedAnchor written each frame by RopeControll
		// is kept as given.
		joint.autoConfigureConnectedAnchor = false;
	}



	protected void OnCraneObjectiveHit(CranePickupObject craneObj)
	{
		// The action input is active only while an objective object is reported; a null object
		// deactivates it.
		CrossPlatformInputManager.SetActive (VehicleInputs.VehicleAction.ToString(), (craneObj != null));
	}

	protected CraneHook CreateHook()
	{


		// The hook spawns 2 units above the cable start, with no rotation.
		GameObject g = (GameObject)Instantiate(CraneHookPrefab, CablesStartLocation.transform.position + new Vector3(0, 2, 0), Quaternion.identity);
		g.transform.position = CablesStartLocation.transform.position  + new Vector3(0, 2, 0);
		return g.GetComponent<CraneHook> ();
	}

	protected void LateUpdate()
	{
		RopeControll ();

		ShowCrossIcon ();

	}

	protected void ShowCrossIcon()
	{

		// Cross icon
		RaycastHit hit;
		// Aims from the cable start toward the hook; the second value is the squared distance
		// between them.
		Vector3 shootDirection = Vector3.Normalize( craneHook.transform.position -CablesStartLocation.position); 
		float distanceToShootDirection = Vector3.SqrMagnitude( craneHook.transform.position - CablesStartLocation.position);


		// Blends from straight down toward the rope direction by squared distance minus 2,
		// clamped: up to 2 aims straight down, 3 or more follows the rope, and a hook 1.5 units
		// away (squared 2.25) blends by 0.25.
		shootDirection = Vector3.Lerp (Vector3.down, shootDirection, Mathf.Clamp01(distanceToShootDirection - 2));

		shootDirection = shootDirection.normalized;
		// An unhooked hook aims against CableMask, a hooked one against AimCrossMask.
		LayerMask mask = ((craneHook.Hooked == false) ? CableMask : AimCrossMask);
	 
		if (HookCrossIcon != null) {
			if (Physics.Raycast (CablesStartLocation.position,shootDirection, out hit, float.MaxValue, mask)) {
				HookCrossIcon.gameObject.SetActive(true);

				// The icon sits on the ray, CrossHeightOffset short of the hit, facing along the
				// surface normal.
				HookCrossIcon.transform.position = CablesStartLocation.position + (shootDirection * (hit.distance - CrossHeightOffset));
				HookCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);

				// check if we're above a CranePickupObject
				CranePickupObject craneObj = hit.transform.GetComponent<CranePickupObject> ();
				// HitColor marks a pickup object not yet in its Complete state; anything else,
				// including a finished pickup, shows DefaultColor.
				if (craneObj != null && craneObj.PickupState != PickupObject.StatePickup.Complete) {
					HookCrossIcon.color = HitColor;
				} else
                {
					HookCrossIcon.color = DefaultColor;
				}
			} else {
				HookCrossIcon.gameObject.SetActive(false);
			}
		}

		if (AimCrossIcon != null) 
		{
			// The second marker aims straight down from the cable start whatever the hook state,
			// and floats CrossHeightOffset above the hit point.
			if (Physics.Raycast (CablesStartLocation.position,Vector3.down, out hit, float.MaxValue, AimCrossMask))
			{
				AimCrossIcon.gameObject.SetActive(true);

				AimCrossIcon.transform.position = hit.point + new Vector3(0, CrossHeightOffset,0);
				AimCrossIcon.transform.rotation = Quaternion.LookRotation(hit.normal);
			} else 
			{
				AimCrossIcon.gameObject.SetActive(false);
			}
		}	

	}

	protected virtual void RopeControll()
	{
		// A frame at the cable start with no rotation and the hook's local scale; its inverse
		// turns a world hit point into a drop measured below the cable start.
		Matrix4x4 cableRotation = Matrix4x4.identity;
		cableRotation.SetTRS (CablesStartLocation.position, Quaternion.identity, craneHook.transform.localScale);

		float currentMaxCable = MaxcableLength;

		RaycastHit hit;
		Vector3 shootDirection = Vector3.Normalize(craneHook.transform.position - CablesStartLocation.position);
		// Measures first along the rope toward the hook, then straight down; if both rays miss
		// within MaxcableLength, the limit stays MaxcableLength.
		if (Physics.Raycast (CablesStartLocation.position,shootDirection, out hit, MaxcableLength, CableMask))
		{
			Matrix4x4 inverseMatrix = cableRotation.inverse;

			Vector3 localSpaceVector = inverseMatrix.MultiplyPoint(hit.point);

			// A hit below the cable start has a negative local y, so negating it gives the drop:
			// cable start at y 20, hit at y 5 and scale 1 give 15.
			currentMaxCable = -localSpaceVector.y;
			if (ShowDebug) {
				Debug.DrawLine (CablesStartLocation.position, hit.point);
			}
		} else if (Physics.Raycast (CablesStartLocation.position,  Vector3.down, out hit, MaxcableLength, CableMask)) {
			currentMaxCable = - cableRotation.inverse.MultiplyPoint (hit.point).y;
			if (ShowDebug) {
				Debug.DrawLine (CablesStartLocation.position, hit.point);
			}
		}


		var input = PollAnimationInput (HookExtent);


		// apply input
		var ropeOffset = (craneHook.currentObjective == null) ? 0 : craneHook.currentObjective.CraneRopeOffset;

		// The limit adds CableOffset and the objective's CraneRopeOffset (0 with no objective),
		// capped to 0..MaxcableLength: drop 15, offset 0.5, objective 0 and max 30 give 15.5.
		hookLoc += input;
		var maxRopeLength = Mathf.Clamp(currentMaxCable + CableOffset + ropeOffset, 0, MaxcableLength );

		// Clamping after adding input keeps hookLoc within 0 and the limit; when the limit
		// shrinks, a longer rope is pulled in to it in the same frame.
		hookLoc = Mathf.Clamp (hookLoc, 0, maxRopeLength);

		// The rope sound gets the fraction of the limit in use, so it goes silent near either end:
		// 15 of 15.5 is about 0.97, which stops it.
		PlayAudio(AudioSourceRope, HookExtent.PositiveInput.ToString(), HookExtent.NegativeInput.ToString(), hookLoc / maxRopeLength);

		// The connected anchor lies in the hook's local space, and moving it by hookLoc each frame
		// is how the rope length reaches the physics.
		joint.connectedAnchor = new Vector3 (1, hookLoc, 0);
		// This side's anchor is the cable start in crane-local space, recomputed every frame so it
		// follows that transform.
		joint.anchor = this.transform.InverseTransformPoint(CablesStartLocation.position);	

		HookBone.position = craneHook.transform.position;
		if (craneHook.Hooked == true) {
			// While hooked, the bone points away from the objective's HookLocation, turned by
			// HookBoneRotationOffset; this relies on currentObjective being set whenever Hooked is
			// true.
			HookBone.rotation = Quaternion.LookRotation (HookBone.position - craneHook.currentObjective.HookLocation.position) * Quaternion.Euler (HookBoneRotationOffset);
		} else {
			// Unhooked, the bone moves 0.6 times the frame time of the remaining angle toward
			// HookBoneDefaultRotation each frame, a gradual ease.
			HookBone.localRotation = Quaternion.Slerp (HookBone.localRotation, Quaternion.Euler (HookBoneDefaultRotation), 0.6f * Time.deltaTime);
		}

		// Each press flips the hook state and relabels the action input with the action the next
		// press performs.
		if (CrossPlatformInputManager.GetButtonDown (VehicleInputs.VehicleAction.ToString ())) 
		{
			if (craneHook.Hooked == true) 
			{
				CrossPlatformInputManager.SetName (VehicleInputs.VehicleAction.ToString (), "ATTATCH");
				craneHook.UnHook ();
			} else 
			{
				CrossPlatformInputManager.SetName(VehicleInputs.VehicleAction.ToString(), "DETATCH");
				craneHook.Hook ();
			}
		}

	}



	/// <summary>
	/// Sums the positive and negative axes, so opposite inputs of equal strength cancel to silence.
	/// </summary>
	protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput)
	{
		if (audioSettings.AudioSource == null) {
			return;
		}
		float axis = CrossPlatformInputManager.GetAxis (PositiveInput);
		axis += CrossPlatformInputManager.GetAxis (NegativeInput);

		// Negative sums take pitch from the Up range and positive sums from the Down range;
		// Mathf.Lerp clamps the factor, so -0.5 with MinPitchUp 0.8 and MaxPitchUp 1.2 gives 1.0.
		if (axis< 0) {
			audioSettings.AudioSource.pitch = Mathf.Lerp (audioSettings.MinPitchUp, audioSettings.MaxPitchUp, (-axis) );
		}

		if (axis > 0) {
			audioSettings.AudioSource.pitch = Mathf.Lerp (audioSettings.MinPitchDown, audioSettings.MaxPitchDown, (axis));
		}

		// Zero stops the sound; otherwise it starts only if not already playing, so held input
		// does not restart the clip each frame.
		if (axis == 0) {
			audioSettings.AudioSource.Stop ();
		} else if (audioSettings.AudioSource.isPlaying == false) {
			audioSettings.AudioSource.Play ();
		}
		audioSettings.AudioSource.loop = true;


	}

	/// <summary>
	/// Arm sounds use the track's normalized time, so they stop near either end of the track even
	/// while input is held.
	/// </summary>
	protected void PlayAudioAnimation(AudioSettings audioSettings, string PositiveInput, string NegativeInput, int animationIndex)
	{
		var data = _vehicleAnimations.GetPlayData (animationIndex);

		var value = data.NormalizedTime;

		PlayAudio(audioSettings, PositiveInput, NegativeInput, value);
	}

	protected void PlayAudio(AudioSettings audioSettings, string PositiveInput, string NegativeInput, float value)
	{
		if (audioSettings.AudioSource == null) {
			return;
		}
		// Only values from 0.05 to 0.95 play; outside that band the source is stopped.
		if (value <= 0.95f && value >= 0.05f) {
			PlayAudio (audioSettings, PositiveInput, NegativeInput);
		} else {
			audioSettings.AudioSource.Stop ();
		}
	}

	protected override void Update ()
	{
		// base.Update polls input first, so the sounds follow this frame's animation progress.
		base.Update ();
		PlayAudioAnimation (AudioSourceArmAnge,  ArmAngle.PositiveInput.ToString(), ArmAngle.NegativeInput.ToString(), ArmAngle.Index);
		PlayAudioAnimation (AudioSourceArmExtent,  ArmExtent.PositiveInput.ToString(), ArmExtent.NegativeInput.ToString(), ArmExtent.Index);
		// The turret sound has no normalized-time gate and follows input alone.
		PlayAudio (AudioSourceTurret,  TurretRotation.PositiveInput.ToString(), TurretRotation.NegativeInput.ToString());

	}




	protected override void PollOpperateInputs ()
	{

		 // Deltas are stored in fields so CheckIfControlling, called right after in the base
		 // Update, sees the same values.
		 armAngeInput = PollAnimationInput (ArmAngle);
		 armExtentInput = PollAnimationInput (ArmExtent);
		 turretRotationInput = PollAnimationInput (TurretRotation);

		_vehicleAnimations.UpdateNormalizedTime(ArmAngle.Index, armAngeInput, ArmAngle.Looping);
		_vehicleAnimations.UpdateNormalizedTime(ArmExtent.Index, armExtentInput, ArmExtent.Looping);
		_vehicleAnimations.UpdateNormalizedTime(TurretRotation.Index, turretRotationInput, TurretRotation.Looping);

	}

	protected override void CheckIfControlling ()
	{

		// Only the arm and turret deltas count; hook-extent input does not mark the crane as
		// controlled.
		_isControlling = PollInputs (armAngeInput, armExtentInput, turretRotationInput);
	}

}
