/*
 * Runs a dump truck's tipping as a toggle: each press of the dump input flips direction, and from
 * then on the dump and hatch tracks move toward that end by a fixed step each frame. Crossing
 * dumpingStartValue upward raises DumpingStart and turns on the terrain modifier and sand effect
 * unless dumping has finished. Crossing back down raises DumpingEnd and turns them off.
 * OnDumpingComplete and OnDumpTruckProgress are public entry points that stop further terrain
 * changes and shrink the sand mesh.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;
using System;
using UnityEngine.Events;
public class DumpTruckController : VehicleAnimationController {
	[Serializable]
	public class DumpingStartEvent : UnityEvent {};
	[Serializable]
	public class DumpingEndEvent : UnityEvent {};

	[Space(15)]
	public DumpingStartEvent DumpingStart;
	[Space(15)]
	public DumpingEndEvent DumpingEnd;

	public float dumpingStartValue = 0.5f;

    public AnimationInputData InputDataDump;
    public AnimationInputData InputDataHatch;

    public float _inputDump;
    public float _inputHatch;

    public bool _isAnimating;
    public bool _forward;

    private AnimatorPlayData _playDataDump;
    private AnimatorPlayData _playDataHatch;

    private GameObject terrainModifier;
	private bool finishedDumping;
	public Transform SandMesh;
	public GameObject SandFX;

	protected override void Start()
	{
		base.Start ();
		// The terrain modifier starts inactive and is switched on only by an upward crossing.
		terrainModifier = GetComponentInChildren<TerrainModifier>().gameObject;
		if (terrainModifier != null) {
			terrainModifier.SetActive(false);
		}
		finishedDumping = false;

	}

	public void OnDumpingComplete()
	{
		if (terrainModifier != null) {
			terrainModifier.SetActive (false);
		}
		finishedDumping = true;
	}

	public void OnDumpTruckProgress(float progress)
	{
		// Sand depth scales down with progress: 0.25 leaves a z scale of 0.75, and 1 flattens it.
		SandMesh.localScale = new Vector3( SandMesh.localScale.x, SandMesh.localScale.y, 1- progress);
	}

	protected override void PollOpperateInputs ()
	{



        // Play data 0 and 1 are fetched once; the crossing checks below watch play data 0, while
        // the updates use InputDataDump.Index and InputDataHatch.Index.
        if (_playDataDump == null)
        {
            _playDataDump = _vehicleAnimations.GetPlayData(0);

            _playDataHatch = _vehicleAnimations.GetPlayData(1);

        }

        PollButtonAction();

	    if (_isAnimating)
	    {
	        if (_forward)
	        {
	            // The step is 0.1 times speed times frame time: speed 5 at 0.02 s moves 0.01.
	            _inputDump = INPUT_UP_VALUE*InputDataDump.Speed*Time.deltaTime;

                _inputHatch = INPUT_UP_VALUE * InputDataHatch.Speed * Time.deltaTime;
            }
            else
            {
                _inputDump = INPUT_DOWN_VALUE * InputDataDump.Speed * Time.deltaTime;

                _inputHatch = INPUT_DOWN_VALUE * InputDataHatch.Speed * Time.deltaTime;

            }
        }
	    else
        {
            _inputDump = 0;
            _inputHatch = 0;

        }


		// The time before the update is kept so a crossing is seen only in the frame it happens,
		// so each event fires once per crossing: 0.48 to 0.51 crosses 0.5.
		var old = _playDataDump.NormalizedTime;


		_vehicleAnimations.UpdateNormalizedTime(InputDataDump.Index, _inputDump, InputDataDump.Looping);
        _vehicleAnimations.UpdateNormalizedTime(InputDataHatch.Index, _inputHatch, InputDataHatch.Looping);


        // The dump track is held at no more than 0.98.
        if (_playDataDump.NormalizedTime > 0.98f)
        {
            _playDataDump.SetNormalizedTime(0.98f);
        }
		if (old < dumpingStartValue && _playDataDump.NormalizedTime >= dumpingStartValue && DumpingStart != null) {
			DumpingStart.Invoke ();
			// finishedDumping keeps the modifier and effect off after completion, though
			// DumpingStart still fires.
			if (terrainModifier != null && finishedDumping == false) {
				terrainModifier.SetActive (true);
				SandFX.SetActive (true);
			}
		}
		if (old >= dumpingStartValue && _playDataDump.NormalizedTime < dumpingStartValue && DumpingEnd != null) {
			DumpingEnd.Invoke ();
			if (terrainModifier != null) {
				terrainModifier.SetActive (false);
				SandFX.SetActive (false);

			}
		}
    }


    private void PollButtonAction()
    {
        bool actionDown = CrossPlatformInputManager.GetButtonDown(InputDataDump.PositiveInput.ToString());
        if (actionDown)
        {
            _isAnimating = true;
            _forward = !_forward;
        }
    }

}
