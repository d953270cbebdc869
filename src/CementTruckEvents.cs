/*
 * While enabled, listens for CementCompleteEvent and forwards it to the CementComplete UnityEvent.
 * CementStart and CementEnd raise the matching start and end events. Listeners are added in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class CementTruckEvents : VehicleControllerEvents
{
	public UnityEngine.Events.UnityEvent CementComplete;

	protected override void OnEnable()
	{
		base.OnEnable ();
		AddListener<CementCompleteEvent> (OnCementCompleteEvent);

	}

	protected override void OnDisable()
	{
		base.OnDisable ();
		RemoveListener<CementCompleteEvent> (OnCementCompleteEvent);
	}


	public void OnCementCompleteEvent(CementCompleteEvent e)
	{
		if (CementComplete != null) {
			CementComplete.Invoke ();
		}
	}

	public	void CementStart()
	{
		RaiseEvent (new CementStartEvent ());
	}

	public void CementEnd()
	{
		RaiseEvent (new CementEndEvent ());
	}




}
