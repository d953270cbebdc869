using WelbeVel.Events.Api;

/// <summary>
/// Base of the quest information events; carries the id of the quest.
/// </summary>
public class QuestInformationEvent : BaseEvent
{
    public readonly string ID;

    public QuestInformationEvent(string id)
    {
        ID = id;
    }
}
