/*
 * Quest-information event carrying an id; only its type distinguishes it from siblings.
 */
using WelbeVel.Events.Api;
public class OnEnableQuestInformationEvent : QuestInformationEvent
{
    public OnEnableQuestInformationEvent(string id) : base(id)
    {
    }
}
