/*
 * Connects a MissionObjective on the same object to the event system in both directions. Its
 * public raiser methods wrap state changes, initialisation, activation and bonus failure into
 * events and raise them, while an incoming ChangeObjectiveStateEvent is applied to the cached
 * objective through SetObjectiveState.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class ObjectiveEvents : EventController
{
    MissionObjective _objective;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Looked up on the first enable only; if no MissionObjective is found, incoming state
        // changes are ignored.
        if (_objective == null)
        {
            _objective = GetComponent<MissionObjective>();
        }

        AddListener<ChangeObjectiveStateEvent>(OnChangeObjectiveStateEvent);
    }

    void OnDisable()
    {
        RemoveListener<ChangeObjectiveStateEvent>(OnChangeObjectiveStateEvent);
    }
    #region Event Raisers

    public void OnObjectiveStateChanged(MissionObjectiveState objectiveState)
    {
        RaiseEvent(new ObjectiveStateChangedEvent(objectiveState));
    }

    public void OnObjectiveInitialized(MissionObjective objective)
    {
        RaiseEvent(new MissionObjectiveInitializeEvent(objective));
    }

    public void ObjectiveBecameActive(string description)
    {
        RaiseEvent(new ObjectiveBecameActiveEvent(description));
    }

    #endregion Event Raisers


    #region EventListeners

    public void OnChangeObjectiveStateEvent(ChangeObjectiveStateEvent e)
    {
        if (_objective != null)
        {
            _objective.SetObjectiveState(e.ObjectiveState);
        }
    }

    public void OnBonusObjectiveFailed(BoolGateBase boolGate)
    {
        RaiseEvent(new BonusObjectiveFailedEvent(boolGate));
    }
    #endregion EventListeners

}
