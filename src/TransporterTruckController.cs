/*
 * Adds two parameterless ramp methods to the controls inherited from VehicleCommonControls.
 */
using UnityEngine;

public class TransporterTruckController : VehicleCommonControls {
    public void RampUp() { }
    public void RampDown() { }
}
