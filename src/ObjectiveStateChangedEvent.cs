/// <summary>
/// Event reporting an objective's new state, handed to the base constructor.
/// </summary>
public class ObjectiveStateChangedEvent : MissionObjectiveStateEvent
{
    public ObjectiveStateChangedEvent(MissionObjectiveState objectiveState) : base(objectiveState)
    {
    }
}
