/*
 * Event payload carrying a pallet ID, set once; ForkliftPalleteObjectiveEvents relays it as
 * PalleteConnected.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class PalleteConnectedEvent : BaseEvent
{

    #region PROPERTIES

    public readonly int ID;
    #endregion PROPERTIES

    #region INITIALIZATION
    public PalleteConnectedEvent(int id)
    {
        ID = id;
    }
    #endregion INITIALIZATION

}
