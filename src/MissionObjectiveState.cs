/// <summary>
/// State of a mission objective. The values are distinct bits, because objectives test them with &.
/// </summary>
public enum MissionObjectiveState
{
    Inactive = 1,
    Active = 2,
    Complete = 4,
    Deactive = 8
}
