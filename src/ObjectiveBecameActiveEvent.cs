/*
 * Event payload carrying an objective description; ObjectiveEvents raises it with the text passed
 * to ObjectiveBecameActive.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class ObjectiveBecameActiveEvent : BaseEvent
{

    #region PROPERTIES

    public readonly string Description;
    #endregion PROPERTIES

    #region INITIALIZATION
    public ObjectiveBecameActiveEvent(string description)
    {
        Description = description;
    }
    #endregion INITIALIZATION
}
