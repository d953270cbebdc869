/*
 * Event payload holding one MissionObjectiveState value, set once in the constructor and readonly
 * afterwards.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class MissionObjectiveStateEvent : BaseEvent
{
    #region PROPERTIES

    public readonly MissionObjectiveState ObjectiveState;

    #endregion PROPERTIES

    #region INITIALIZATION
    public MissionObjectiveStateEvent(MissionObjectiveState objectiveState)
    {
        ObjectiveState = objectiveState;
    }
    #endregion INITIALIZATION

}
