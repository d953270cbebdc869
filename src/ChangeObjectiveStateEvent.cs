/// <summary>
/// Event carrying a requested objective state, stored through the base constructor.
/// </summary>
public class ChangeObjectiveStateEvent : MissionObjectiveStateEvent
{
    public ChangeObjectiveStateEvent(MissionObjectiveState objectiveState) : base(objectiveState)
    {
    }
}
