/*
 * Quest-information event holding an id, passed unchanged to its base class.
 */
using WelbeVel.Events.Api;

public class OnHideQuestInformationEvent : QuestInformationEvent
{
    public OnHideQuestInformationEvent(string id) : base(id)
    {

    }
}
