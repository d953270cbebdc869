/*
 * Event payload carrying a pallet ID, set once; ForkliftPalleteObjectiveEvents relays it as
 * PalleteRemoved.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class PalleteRemovedEvent : BaseEvent
{

    #region PROPERTIES

    public readonly int ID;
    #endregion PROPERTIES

    #region INITIALIZATION
    public PalleteRemovedEvent(int id)
    {
        ID = id;
    }
    #endregion INITIALIZATION

}
