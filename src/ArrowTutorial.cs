/*
 * Runs one timed step of the slider tutorial. Start keeps the object active only if ShowTutorial's
 * instance has ShowArrowTutorial set. Each frame it counts time while the player holds the
 * ArcadeSlider off centre. Once that time passes MaxTime, it fires FinishedEvent, turns on the
 * NextArrow objects and deactivates itself.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ArrowTutorial : MonoBehaviour
{
    [System.Serializable]
    public class BoolEvent : UnityEvent<bool> { }

    public ArcadeSlider ArcadeSlider;

    public bool ClampValue;
    public float MaxClamp;
    public float MinClamp;

    [Space]
    public float MaxTime;

    public float _time;
    [Space]
    public bool SliderUp;
    [Space]
    public BoolEvent FinishedEvent;
    public GameObject[] NextArrow;
    protected bool _finished;

    void Start()
    {
        ShowTutorial showTutorial = ShowTutorial.instance;
        if (showTutorial != null)
        {
            this.gameObject.SetActive(showTutorial.ShowArrowTutorial);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void StartTutorial()
    {
        this.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        _finished = false;
    }

	void Update()
	{
        
	    // Value01 is 0 when the slider sits at 0.5 and after ArcadeSlider's pointer-up reset, so
	    // time builds up only while the slider is held off centre.
	    if (ArcadeSlider.Value01 != 0)
	    {
	        if (ArcadeSlider.value < 0.5f && SliderUp == true)
	        {
	            _time += Time.deltaTime;
	        }
	        else
	        {
	            _time += Time.deltaTime;
	        }
        }
	    
	    if (ClampValue && ArcadeSlider != null)
	    {
	        // Clamps the slider's 0..1 value each frame. For example, MinClamp 0.5 and MaxClamp 1
	        // keep the handle on the upper half.
	        ArcadeSlider.value = Mathf.Clamp(ArcadeSlider.value, MinClamp, MaxClamp);
        }

	    // _finished stops the event from firing twice while enabled. OnEnable clears it again.
	    if (_time > MaxTime
            && _finished == false)
	    {
	        _finished = true;
	        if (FinishedEvent != null)
	        {
	            FinishedEvent.Invoke(true);
	        }

	        // Null entries are skipped, so the array can have empty slots.
	        foreach (var go in NextArrow)
	        {
	            if (go != null)
	            {
	                go.SetActive(true);
	            }
	        }

	        this.gameObject.SetActive(false);

	    }
	}
}
