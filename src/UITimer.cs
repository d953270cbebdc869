/*
 * Every frame, shows the timer's formatted time in a Text on the same object, falling back to
 * "00:00" while the formatted time is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Timers;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

public class UITimer : TimerBase
{
    private Text _label;
    string Default_Value = "00:00";

    private void Awake()
    {
        if (_label == null)
        {
            _label = GetComponent<Text>();
        }
    }

    protected override void Update()
    {
        base.Update();

        if (_label != null)
        {
            _label.text = _formattedCurrentTime != string.Empty ? _formattedCurrentTime : Default_Value;
        }
    }
}
