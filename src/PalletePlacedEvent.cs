/*
 * Event payload carrying a pallet ID, set once; ForkliftPalleteObjectiveEvents relays it as
 * PalletePlaced.
 */
using UnityEngine;
using WelbeVel.Events.Api;

public class PalletePlacedEvent : BaseEvent
{

    #region PROPERTIES

    public readonly int ID;
    #endregion PROPERTIES

    #region INITIALIZATION
    public PalletePlacedEvent(int id)
    {
        ID = id;
    }
    #endregion INITIALIZATION

}
