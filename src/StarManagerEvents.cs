/*
 * Forwards event-system messages to UnityEvents set in the inspector: while enabled,
 * MissionCompleteEvent invokes MissionComplete and StarFailedEvent invokes StarFailed with the
 * failed star number.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class StarManagerEvents : EventController
{
    /// <summary>
    /// A concrete subclass, because Unity cannot serialize the generic UnityEvent&lt;int&gt;
    /// directly.
    /// </summary>
    [Serializable]
    public class OnStarFailedEvent : UnityEvent<int>
    {
    }

    [Space(15)]
    public OnStarFailedEvent StarFailed;


    public UnityEvent MissionComplete;

    /// <summary>
    /// Paired with OnDisable, so a disabled object does not react to events.
    /// </summary>
    protected override void OnEnable()
    {
        AddListener<MissionCompleteEvent>(OnMissionComplete);
        AddListener<StarFailedEvent>(OnStarFailed);
    }

    void OnDisable()
    {
        RemoveListener<MissionCompleteEvent>(OnMissionComplete);
        RemoveListener<StarFailedEvent>(OnStarFailed);
    }

    void OnMissionComplete(MissionCompleteEvent e)
    {
        if (MissionComplete != null)
        {
            MissionComplete.Invoke();
        }
    }

    void OnStarFailed(StarFailedEvent e)
    {
        if (StarFailed != null)
        {
            StarFailed.Invoke(e.FailedStar);
        }
    }
}
