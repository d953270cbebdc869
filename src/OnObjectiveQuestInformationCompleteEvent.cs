/*
 * Member-less event type; subscribers can tell it apart only by its class.
 */
using WelbeVel.Events.Api;

public class OnObjectiveQuestInformationCompleteEvent : BaseEvent
{

}
