using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


[RequireComponent(typeof(ArcadeSlider))]
public class ArcadeControls : MonoBehaviour
{
    //Put this script on your slider object ! 
    //used to bridge your UI slider with cross platform input action (input that can come from mouse or joystick on pc, touch and tilt on mobile) 
    //note this is starting point for adding mobile tilt joystick control


    public VehicleInputs horizontalAxisName;              // The name given to the horizontal axis for the cross platform input
 
    protected ArcadeSlider arcadeSlider;
    
    public bool Invert=true;

    protected void Awake()
    {
        
        arcadeSlider = GetComponent<ArcadeSlider>();
        // The listener is added in Awake, so the axis follows the slider from its first change.
        arcadeSlider.OnValue01Changed.AddListener(OnValueChanged);
        
    }

    protected void OnValueChanged(float value)
    {
        // Invert defaults to true, so the slider's right end (+1) sends -1 to the axis.
        float val = (!Invert) ? value : -value; 
        // The enum member's name is used as the virtual axis name.
        CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), val);
       
    }

    protected void OnDisable()
    {
        // The object is disabled so remove the virtual axis
        CrossPlatformInputManager.SetAxis(horizontalAxisName.ToString(), 0);
    }
}
