/*
 * Quest-information event whose constructor just hands the given id to the base.
 */
using WelbeVel.Events.Api;

public class OnShowQuestInformationEvent : QuestInformationEvent
{
    public OnShowQuestInformationEvent(string id) : base(id)
    {

    }
}
