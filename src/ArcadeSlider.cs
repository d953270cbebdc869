using UnityEngine.UI;
using UnityEngine.Events;

public class ArcadeSlider : Slider
{
    //Simple UGUI slider component to be used with the ArcadeControls to provide is the same result as UGUI joystick but with reset on pointer up, 
	//used in the time-trial scene

    public float Value01;
    public SliderEvent OnValue01Changed;

    protected override void Set(float input, bool sendCallback)
    {
        // Maps 0..1 to -1..1, e.g. 0.75 gives 0.5; this matches only with the default 0..1 range.
        Value01 = (input - 0.5f) * 2;
	    base.Set(input, sendCallback);
	    if (sendCallback && OnValue01Changed != null)
	    {
	        OnValue01Changed.Invoke(Value01);
	    }
    }
	public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
	    base.OnPointerUp(eventData);
        //Reset the control when user let go.
        value = 0.5f;
	    Value01 = 0;

	    // The event is raised again, so listeners receive 0 even when the value was already 0.5.
	    if (OnValue01Changed != null)
	    {
	        OnValue01Changed.Invoke(Value01);
	    }
    }
}
