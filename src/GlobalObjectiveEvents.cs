/*
 * Turns a MissionCompleteEvent from the event system into the MissionComplete UnityEvent,
 * registering on enable and unregistering on disable.
 */
using UnityEngine;
using WelbeVel.Events.Api;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

public class GlobalObjectiveEvents : EventController
{

    public UnityEvent MissionComplete;

    protected override void OnEnable()
    {
        _isListen = true;
        AddListener<MissionCompleteEvent>(OnMissionComplete);
    }

    void OnDisable()
    {
        RemoveListener<MissionCompleteEvent>(OnMissionComplete);
    }

    #region Event Handlers

    /// <summary>
    /// The event's contents are not read; listeners get no arguments.
    /// </summary>
    private void OnMissionComplete(MissionCompleteEvent e)
    {
        if (MissionComplete != null)
        {
            MissionComplete.Invoke();
        }
    }

    #endregion Event Handlers
}
