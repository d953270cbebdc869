/*
 * Context-menu helpers that toggle the Drivable or Opperatable bit, or set NotControllable, on the
 * VehicleControllerBase found on this GameObject at Awake; each does nothing if none was found.
 * OnControlTypeChanged has an empty body.
 */
using UnityEngine;

public class VehicleControllerTest : MonoBehaviour {

    private VehicleControllerBase _vehicleController;
    void Awake () {

        _vehicleController = GetComponent<VehicleControllerBase>();	
	}

    public void OnControlTypeChanged(VehicleControlType controlType)
    {
    }

    [ContextMenu("ToggleDrivable")]
    public void ToggleDrivable()
    {
        if(_vehicleController != null)
        {
            _vehicleController.ToggleControlType(VehicleControlType.Drivable);
        }
    }

    [ContextMenu("ToggleOpperatable")]
    public void ToggleOpperatable()
    {
        if (_vehicleController != null)
        {
            _vehicleController.ToggleControlType(VehicleControlType.Opperatable);
        }
    }

    [ContextMenu("SetToNotControllable")]
    public void SetToNotControllable()
    {
        if (_vehicleController != null)
        {
            _vehicleController.SetControlType(VehicleControlType.NotControllable);
        }
    }
}
