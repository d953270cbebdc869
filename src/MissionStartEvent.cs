/*
 * Adds nothing to its base event, so listeners tell it apart by type alone.
 */
using UnityEngine;

using WelbeVel.Events.Api;

public class MissionStartEvent : BaseEvent
{

}
