/*
 * Relays pallet events received through the EventController base to UnityEvents, passing on each
 * event's ID. OnEnable registers one handler per event type and OnDisable removes the same four,
 * so the two lists must stay matched when handlers change. Each handler logs the ID and then
 * invokes the matching UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;

public class ForkliftPalleteObjectiveEvents : EventController
{

    #region FIELDS

    [System.Serializable]
    public class OnPalletePlacedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteRemovedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteConnectedEvent : UnityEvent<int> { }

    [System.Serializable]
    public class OnPalleteDisconnectedEvent : UnityEvent<int> { }


    /// <summary>
    /// Invoked with the pallet ID of the matching relayed event.
    /// </summary>
    [Space(15)]
    public OnPalletePlacedEvent PalletePlaced;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteRemoved;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteConnected;
    [Space(15)]
    public OnPalleteRemovedEvent PalleteDisconnected;
    #endregion FIELDS

    #region CONFIGURATION

    protected override void OnEnable()
    {
        AddListener<PalletePlacedEvent>(OnPalletePlaced);
        AddListener<PalleteRemovedEvent>(OnPalleteRemoved);
        AddListener<PalleteConnectedEvent>(OnPalleteConnected);
        AddListener<PalleteDisconnectedEvent>(OnPalleteDisconnected);
    }

    void OnDisable()
    {
        RemoveListener<PalletePlacedEvent>(OnPalletePlaced);
        RemoveListener<PalleteRemovedEvent>(OnPalleteRemoved);
        RemoveListener<PalleteConnectedEvent>(OnPalleteConnected);
        RemoveListener<PalleteDisconnectedEvent>(OnPalleteDisconnected);
    }

    #endregion CONFIGURATION


    #region EVENT_HANDLERS

    /// <summary>
    /// Logs before invoking, so the log appears even with no listener assigned.
    /// </summary>
    private void OnPalletePlaced(PalletePlacedEvent e)
    {
        Debug.Log("Objectiev Events - OnPalletPlaced ID : " + e.ID);
        if (PalletePlaced != null)
        {
            PalletePlaced.Invoke(e.ID);
        }
    }

    private void OnPalleteRemoved(PalleteRemovedEvent e)
    {
        Debug.Log("Objectiev Events - OnPalleteRemoved ID : " + e.ID);
        if (PalleteRemoved != null)
        {
            PalleteRemoved.Invoke(e.ID);
        }
    }

    /// <summary>
    /// Connection and disconnection are relayed like placement and removal; only the event type and
    /// target field differ.
    /// </summary>
    private void OnPalleteConnected(PalleteConnectedEvent e)
    {
        Debug.Log("Objectiev Events - OnPalleteConnected ID : " + e.ID);
        if (PalleteConnected != null)
        {
            PalleteConnected.Invoke(e.ID);
        }
    }

    private void OnPalleteDisconnected(PalleteDisconnectedEvent e)
    {
        Debug.Log("Objectiev Events - OnPalleteDisconnected ID : " + e.ID);
        if (PalleteDisconnected != null)
        {
            PalleteDisconnected.Invoke(e.ID);
        }
    }

    #endregion EVENT_HANDLERS
}
