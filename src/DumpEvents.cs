/*
 * Puts sand-dump signals on the event bus. The methods match FlattenTarget's UnityEvents, so they
 * can be bound to them.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

public class DumpEvents : EventController
{
	public void OnDumpTargetReached()
	{
		RaiseEvent (new DumpTargetReached ());
	}

	public void OnDumpingSand(float amount)
	{
		RaiseEvent (new DumpingProgressEvent (amount));
	}
}

/// <summary>
/// Payload-free event announcing that the sand target was reached.
/// </summary>
public class DumpTargetReached : WelbeVel.Events.Api.BaseEvent {}
