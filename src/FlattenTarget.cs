/*
 * Sand target zone. A collider with the same tag that carries a BulldozerTerrainModifier is handed
 * this target on entry and null on exit. GiveSand adds to a running total, reports the total as a
 * fraction of TargetSandAmount, and raises OnDumpTargetReached once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class FlattenTarget : MonoBehaviour {

	/// <summary>
	/// The target sand dump amount.
	/// </summary>
	public float TargetSandAmount = 10;

	float curSand;
	public UnityEvent OnDumpTargetReached;

	[Serializable]
	public class FloatEvent : UnityEvent<float>{}
	public FloatEvent OnDumpingSand;

	bool complete;

	void OnTriggerEnter(Collider other)
	{
		// Only objects sharing this zone's own tag are considered.
		if (other.gameObject.tag == gameObject.tag)
		{
			BulldozerTerrainModifier modifier = other.GetComponent<BulldozerTerrainModifier>();
			if (modifier != null)
			{
				modifier.ToggleInZone (true, this);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == gameObject.tag)
		{
			BulldozerTerrainModifier modifier = other.GetComponent<BulldozerTerrainModifier>();
			if (modifier != null)
			{
				modifier.ToggleInZone (false, null);
			}
		}
	}

	public void GiveSand(float sand)
	{
		curSand += sand;

		if (OnDumpingSand != null)
		{
			// Computed before the clamp below. With a target of 10, a total of 9 plus 3 reports
			// 1.2, and after completion further sand is added on top of 10.
			OnDumpingSand.Invoke(curSand/TargetSandAmount);
		}

		if (!complete && curSand >= TargetSandAmount)
		{
			complete = true;
			// Clamped once on completion. The complete flag stops the target event from firing
			// again.
			curSand = TargetSandAmount;
			Debug.Log ("COMPLETE");
			DumpTargetReached ();
		}
	}

	void DumpTargetReached ()
	{
		if (OnDumpTargetReached != null)
		{
			OnDumpTargetReached.Invoke ();
		}
	}
}
