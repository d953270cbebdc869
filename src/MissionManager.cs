using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Handles the Order in which all of the mission objectives will be completed
/// as well as ensures that all mission player's are completed within a 
/// reasonable time
/// </summary>

//When registered in the mission manager will do input and modifier calling
[RequireComponent(typeof(MissionManagerEvents))]
public class MissionManager : MonoBehaviour {
    [System.Serializable]
    public class OnMissionCompleteEvent : UnityEvent { }

    [Space(15)]
    public OnMissionCompleteEvent MissionComplete;

    /// Global Sounds
    public UnityEvent ObjectiveSwitchSoundPlay;
    public UnityEvent MissionStart;

    /// <summary>
    /// Can be negative, do not assume it is positive
    /// </summary>
    public List<MissionObjective> missionObjectives;
    public List<MissionObjective> globalObjectives;

    /// <summary>
    /// The current objective order
    /// </summary>
    private int currentObjective;

    private bool _questInfoComplete;

    public float WaitTime = 20f;

    // Use this for initialization
    void Start () {
        // Runs as a coroutine because initialisation waits for quest info.
        StartCoroutine(InitilizeObjectives());
	}

    /// <summary>
    /// Subscribe the mission objectives to manager.
    /// </summary>
    public IEnumerator InitilizeObjectives() {
        _questInfoComplete = false;
        // Waiting one frame lets other components' Start calls, such as SubscribeToManager, run
        // before the list is scanned.
        yield return null;
        //Assume no objectives are on until game starts
        currentObjective = int.MaxValue;
        foreach (MissionObjective mo in missionObjectives) {
            // Throws when two listed objectives share an order, for example 2, 3 and 3.
            if (missionObjectives.FindAll(other => other.objectiveOrder == mo.objectiveOrder).Count > 1) {
                throw new System.Exception("One or more mission objectives have the same objective order!");
            }

            if (mo.objectiveOrder < currentObjective) {
                currentObjective = mo.objectiveOrder;
            }
        }

        // Every ordered objective starts Inactive, including the first, until quest info arrives
        // or WaitTime passes.
        foreach (MissionObjective mo in missionObjectives) {
            mo.SetObjectiveState(MissionObjectiveState.Inactive);
        }

        float currentTime = 0;
        while (!_questInfoComplete)
        {
            yield return null;
            currentTime += Time.deltaTime;

            // Carries on after WaitTime seconds, 20 by default, even if QuestInfoComplete is never
            // called.
            if (currentTime > WaitTime)
                break;
        }
        //activate first item
        foreach (MissionObjective mo in missionObjectives) {
            // Only the objective with the lowest order is activated. With an empty list nothing
            // is.
            if (mo.objectiveOrder == currentObjective) {
                mo.SetObjectiveState(MissionObjectiveState.Active);
            }
        }
        //Activate global
        foreach (MissionObjective mo in globalObjectives)
        {
            // Global objectives are active from the start and take no part in the ordering.
            mo.SetObjectiveState(MissionObjectiveState.Active);
        }
        if (MissionStart != null)
        {
            MissionStart.Invoke();
        }
    }

    /// <summary>
    /// Ends the wait in InitilizeObjectives early.
    /// </summary>
    public void QuestInfoComplete()
    {
        _questInfoComplete = true;
    }

    /// <summary>
    /// Objectives flagged GlobalObjective go to the global list and are never stepped through by
    /// order.
    /// </summary>
    public void SubscribeToManager(MissionObjective objective)
    {
        if (!objective.GlobalObjective)
        {
            missionObjectives.Add(objective);
        }
        else
        {
            globalObjectives.Add(objective);
        }
    }

    public void OnObjectiveComplete() {
        // After the last order the mission is over: a later Complete, such as the global
        // objectives completing with the mission, does not end it again.
        if (currentObjective == int.MaxValue) return;
        int prevObjective = currentObjective;
        currentObjective = int.MaxValue;
        foreach (MissionObjective mo in missionObjectives) {
            // Picks the smallest order strictly above the previous one. For example, orders 1, 4
            // and 7 after 1 give 4, so gaps in numbering are fine.
            if (mo.objectiveOrder > prevObjective && currentObjective > mo.objectiveOrder) {
                currentObjective = mo.objectiveOrder;
            }
        }

        //If there is no next objective, complete the mission
        if (currentObjective == int.MaxValue) {
            OnMissionComplete();
            return;
        }

        //Else, set objective to active and continue as normal
        foreach (MissionObjective mo in missionObjectives) {
            if (mo.objectiveOrder == currentObjective) {
                mo.SetObjectiveState(MissionObjectiveState.Active);
            }
        }
        if (ObjectiveSwitchSoundPlay != null)
        {
            ObjectiveSwitchSoundPlay.Invoke();
        }
    }

    /// <summary>
    /// Completes the mission through user input 
    /// </summary>
    protected virtual void OnMissionComplete() {
        if (MissionComplete != null) {
            MissionComplete.Invoke();
        }
    }
}
