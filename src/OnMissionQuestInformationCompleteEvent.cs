/*
 * Event type adding no members to its base; only its type distinguishes it.
 */
using WelbeVel.Events.Api;

public class OnMissionQuestInformationCompleteEvent : BaseEvent
{
}
