/*
 * Converts pallet callbacks, each given an integer id, into typed events passed to the inherited
 * RaiseEvent, logging the id before each one.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class ForkliftPalleteEvents : EventController
{
    public void OnPalletePlaced(int id)
    {
        Debug.Log("Pallet Events - OnPalletePlaced ID : " + id);

        // The same id goes into the event unchanged, so receivers see the value the caller passed.
        RaiseEvent(new PalletePlacedEvent(id));
    }

    public void OnPalleteRemoved(int id)
    {
        Debug.Log("Pallet Events - OnPalleteRemoved ID : " + id);

        RaiseEvent(new PalleteRemovedEvent(id));
    }

    public void OnPalleteConnected(int id)
    {
        Debug.Log("Pallet Events - OnPalleteConnected ID : " + id);

        RaiseEvent(new PalleteConnectedEvent(id));
    }

    public void OnPalleteDisconnected(int id)
    {
        Debug.Log("Pallet Events - OnPalletDisconnected ID : " + id);

        RaiseEvent(new PalleteDisconnectedEvent(id));
    }
}
