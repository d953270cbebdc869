/*
 * Event payload carrying a pallet ID, set once; ForkliftPalleteObjectiveEvents relays it as
 * PalleteDisconnected.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class PalleteDisconnectedEvent : BaseEvent
{

    #region PROPERTIES

    public readonly int ID;
    #endregion PROPERTIES

    #region INITIALIZATION
    public PalleteDisconnectedEvent(int id)
    {
        ID = id;
    }
    #endregion INITIALIZATION

}
