/*
 * Event payload holding a mission objective reference, fixed at construction and readonly
 * afterwards.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class MissionObjectiveInitializeEvent  : BaseEvent
{
    #region PROPERTIES

    public readonly MissionObjective Objective;
    #endregion PROPERTIES

    #region INITIALIZATION
    public MissionObjectiveInitializeEvent(MissionObjective objective)
    {
        Objective = objective;
    }
    #endregion INITIALIZATION

}
