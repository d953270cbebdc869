/*
 * Marks the objective complete when the sibling GlobalObjectiveEvents raises MissionComplete.
 */
using UnityEngine;

[RequireComponent(typeof(GlobalObjectiveEvents))]
public abstract class GlobalObjective : MissionObjective
{
    public override void Awake()
    {
        // Relies on the RequireComponent attribute to have this component present on the same
        // object.
        GetComponent<GlobalObjectiveEvents>().MissionComplete.AddListener(OnMissionComplete);
    }

    public void OnMissionComplete()
    {
        SetToComplete();
    }
}
