/*
 * Declares a bulldozer vehicle that adds nothing to the inherited common vehicle controls.
 */
using UnityEngine;

public class BulldozerController : VehicleCommonControls
{
}
