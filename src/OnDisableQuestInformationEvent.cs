/*
 * Quest-information event type that only forwards its id to the base constructor.
 */
using WelbeVel.Events.Api;

public class OnDisableQuestInformationEvent : QuestInformationEvent
{
    public OnDisableQuestInformationEvent(string id) : base(id)
    {

    }
}
