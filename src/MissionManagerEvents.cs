/*
 * Bridges the event system and inspector UnityEvents for a mission. While enabled it listens for
 * objective initialisation, objective state changes and quest-information completion, and forwards
 * each of them to a UnityEvent. OnMissionComplete and StartMission work the other way, raising
 * MissionCompleteEvent and MissionStartEvent on the event system.
 */
using WelbeVel.Events.Impl;
using UnityEngine;
using WelbeVel.Events.Api;
using UnityEngine.Events;

public class MissionManagerEvents : EventController
{
    [System.Serializable]
    public class MissionObjectiveInitializedEvent : UnityEvent<MissionObjective> { }

    [Space(15)]
    public MissionObjectiveInitializedEvent OnObjectiveInitialize;

    /// <summary>
    /// Subscriptions are made in OnEnable and removed in OnDisable.
    /// </summary>
    protected override void OnEnable()
    {
        AddListener<MissionObjectiveInitializeEvent>(OnObjectiveInitializeEvent);
        AddListener<ObjectiveStateChangedEvent>(OnObjectiveStateChangedEvent);
        // OnDisable removes these same three subscriptions, so a disabled component receives none
        // of these events.
        AddListener<OnMissionQuestInformationCompleteEvent>(OnQuestInformationComplete);
    }

    private void OnDisable()
    {
        RemoveListener<MissionObjectiveInitializeEvent>(OnObjectiveInitializeEvent);
        RemoveListener<ObjectiveStateChangedEvent>(OnObjectiveStateChangedEvent);
        RemoveListener<OnMissionQuestInformationCompleteEvent>(OnQuestInformationComplete);
    }

    private void OnObjectiveInitializeEvent(MissionObjectiveInitializeEvent e)
    {
        //Invokes all subscribed methods
        if (OnObjectiveInitialize != null)
        {
            // Listeners receive the objective that was initialised.
            OnObjectiveInitialize.Invoke(e.Objective);
        }
    }

    /// <summary>
    /// This event takes no parameters, so listeners learn that some objective completed but not
    /// which one.
    /// </summary>
    public UnityEvent OnObjectiveStateChanged;
    public UnityEvent QuestInformationComplete;

    private void OnQuestInformationComplete(OnMissionQuestInformationCompleteEvent e)
    {
        if (QuestInformationComplete != null)
        {
            QuestInformationComplete.Invoke();
        }
    }

    private void OnObjectiveStateChangedEvent(ObjectiveStateChangedEvent e)
    {
        // Only the Complete state is forwarded and every other state change is dropped, so one
        // listener call stands for one completed objective.
        if (e.ObjectiveState == MissionObjectiveState.Complete)
        {
            Debug.Log("MissionManager Objective Complete");
            if (OnObjectiveStateChanged != null)
            {
                OnObjectiveStateChanged.Invoke();
            }
        }
    }

    //Called by objective complete
    public void OnMissionComplete()
    {
        //MissionManager needs to be destory on load
        //This is so the incoming win screen can properly destroy object
        //for calling 

        RaiseEvent(new MissionCompleteEvent());
    }

    public void StartMission()
    {
        Debug.Log("Start Raised");
        RaiseEvent(new MissionStartEvent());
    }
}
