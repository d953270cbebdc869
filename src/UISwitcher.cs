/*
 * Rebuilds the vehicle control UI. Each call clears every child of the object tagged
 * VehicleUIPanel, then instantiates the drive panel, the operate panel or both, according to the
 * flags in the requested control type. The three context-menu methods call it with fixed types
 * from the editor.
 */
using UnityEngine;

public class UISwitcher : UnityEngine.MonoBehaviour
{
    VehicleControlType controlType;
    public GameObject drivePanel;
    public GameObject operatePanel;

    Transform vehicleUIPanel;
    
    void SetDriveControls()
    {
        GameObject tmpDriveCtrls = Instantiate(drivePanel);
        tmpDriveCtrls.transform.SetParent(vehicleUIPanel, false);
    }

    void SetOperateControls()
    {
        GameObject tmpOperateCtrls = Instantiate(operatePanel);
        tmpOperateCtrls.transform.SetParent(vehicleUIPanel, false);
    }

    public void SetControlType(VehicleControlType _controlType)
    {
        Clear();

        // The panel is found by tag once and then cached; Clear has already done this lookup
        // earlier in the same call.
        if (vehicleUIPanel == null)
            vehicleUIPanel = GameObject.FindGameObjectWithTag("VehicleUIPanel").transform;

        controlType = _controlType;

        if (CheckAllowedControl(VehicleControlType.Drivable))
        {
            SetDriveControls();
        }

        if (CheckAllowedControl(VehicleControlType.Opperatable))
        {
            SetOperateControls();
        }
    }

    public void Clear()
    {
        if (vehicleUIPanel == null)
            vehicleUIPanel = GameObject.FindGameObjectWithTag("VehicleUIPanel").transform;

        foreach (Transform child in vehicleUIPanel)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist when
            // the new panels are added.
            Destroy(child.gameObject);
        }
    }

    bool CheckAllowedControl(VehicleControlType _controlType)
    {
        // Passes only if every bit of _controlType is also set in the stored type, so a value that
        // holds both flags builds both panels.
        return ((controlType & _controlType) == _controlType);
    }
    
    [ContextMenu("Set To Driveable")]
    public void Test1()
    {
        SetControlType(VehicleControlType.Drivable);
    }

    [ContextMenu("Set To Oppperatable")]
    public void Test2()
    {
        SetControlType(VehicleControlType.Opperatable);
    }

    [ContextMenu("Set To Driveable and Opperatable")]
    public void Test3()
    {
        SetControlType(VehicleControlType.DrivableAndOpperatable);
    }
}   
