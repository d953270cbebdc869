/*
 * BaseEvent subclass with no members of its own; only its type distinguishes it.
 */
using WelbeVel.Events.Api;


public class OnCameraEvent : BaseEvent
{

}
