/*
 * Raises a control-type change event carrying the given type and null as its second argument.
 */
using UnityEngine;
using WelbeVel.Events.Impl;

public class VehicleChangeEvents : EventController
{
    public void ChangeControlType(VehicleControlType controlType)
    {
        RaiseEvent(new ChangeControlTypeEvent(controlType, null));
    }
}
