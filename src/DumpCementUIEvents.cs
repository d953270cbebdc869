/*
 * Drives a sibling Slider from the bus, showing both sand dumping progress and cement pour
 * progress. The most recent event of either kind sets the value, so the slider's range must match
 * the fractions raised (0 to 1 from DumpObjective and CementObjective).
 */
using UnityEngine;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;
using UnityEngine.UI;

public class DumpCementUIEvents : EventController
{
	Slider progressBar;

	protected override void OnEnable()
    {
		base.OnEnable ();
        AddListener<DumpingProgressEvent>(OnDumpingProgressEvent);
		AddListener<CementProgressEvent>(OnCementProgressEvent);

		// Fetched after the listeners are added but within the same call, before any event can be
		// delivered to them.
		progressBar = GetComponent<Slider> ();
    }

    void OnDisable()
    {
		RemoveListener<DumpingProgressEvent>(OnDumpingProgressEvent);
		RemoveListener<CementProgressEvent>(OnCementProgressEvent);
    }

	void OnDumpingProgressEvent(DumpingProgressEvent e)
	{
		progressBar.value = e.DumpProgress;
	}

	void OnCementProgressEvent(CementProgressEvent e)
	{
		progressBar.value = e.CementProgress;
	}
}
