/*
 * Raises a ChangeControlTypeEvent that sets vehicles to NotControllable, passing null as its
 * second argument.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class SetVehiclesUncontrollable : EventController
{
    public void SetUncontrollable()
    {
        RaiseEvent(new ChangeControlTypeEvent( VehicleControlType.NotControllable, null ));
    }
}
