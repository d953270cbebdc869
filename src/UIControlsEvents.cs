/*
 * While enabled, relays each DumpingCompleteEvent to the DumpingComplete UnityEvent, so listeners
 * wired in the inspector can react to it. Listening starts in OnEnable and stops in OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

public class UIControlsEvents : EventController
{
    public UnityEvent DumpingComplete;

    protected override void OnEnable()
    {
        AddListener<DumpingCompleteEvent>(OnDumpingComplete);
    }

    void OnDisable ()
    {
        RemoveListener<DumpingCompleteEvent>(OnDumpingComplete);
    }

    void OnDumpingComplete(DumpingCompleteEvent e)
    {
        if (DumpingComplete != null)
        {
            DumpingComplete.Invoke();
        }
    }
}
