/*
 * While enabled, listens for dumping-complete and dumping-progress events and forwards them to the
 * DumpingComplete and DumpProgress UnityEvents; DumpingStart and DumpingEnd raise the matching
 * events. Listeners are added in OnEnable and removed in OnDisable, so a disabled component
 * forwards nothing.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class DumpTruckEvents : VehicleControllerEvents
{
	[System.Serializable]
	public class OnDumpProgressEvent : UnityEngine.Events.UnityEvent <float>
	{
	}

	public UnityEngine.Events.UnityEvent DumpingComplete;

	public OnDumpProgressEvent DumpProgress;

	protected override void OnEnable()
	{
		base.OnEnable ();
		AddListener<DumpingCompleteEvent> (OnDumpingCompleteEvent);
		AddListener<DumpingProgressEvent> (OnDumpingProgressEvent);

	}

	protected override void OnDisable()
	{
		base.OnDisable ();
		RemoveListener<DumpingCompleteEvent> (OnDumpingCompleteEvent);
		RemoveListener<DumpingProgressEvent> (OnDumpingProgressEvent);
	}

	public void OnDumpingCompleteEvent(DumpingCompleteEvent e)
	{
		if (DumpingComplete != null) {
			DumpingComplete.Invoke ();
		}
	}

	public void OnDumpingProgressEvent(DumpingProgressEvent e)
	{
		if (DumpProgress != null) {
			// The event's DumpProgress value is passed through unchanged.
			DumpProgress.Invoke (e.DumpProgress);
		}
	}

	public void DumpingStart()
	{
		RaiseEvent (new DumpingStartEvent ());
	}

	public void DumpingEnd()
	{
		RaiseEvent (new DumpingEndEvent ());
	}

}
