using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

/// <summary>
/// Event Handler for the <see cref="Timer"/>.
/// </summary>
public class TimerEvents : EventController
{
    /// <summary>
    /// UnityEvent that is fired when the timer is started by an event.
    /// </summary>
    public UnityEvent OnStartTimer;

    /// <summary>
    /// UnityEvent that is fired when the timer is stopped by an event.
    /// </summary>
    public UnityEvent OnStopTimer;

    /// <summary>
    /// UnityEvent that is fired when the timer is reseted by an event.
    /// </summary>
    public UnityEvent OnResetTimer;

    /// <summary>
    /// UnityEvent that is fired at every tick of the timer.
    /// </summary>
    public OnTickHandler OnTick;

    [System.Serializable]
    public class OnTickHandler : UnityEvent<float> { }

    /// <summary>
    /// False until Enable is called, so start, stop and reset requests are dropped until then.
    /// </summary>
    private bool _isEnabled;

    protected override void OnEnable()
    {
        base.OnEnable();

        AddListener<StartTimerEvent>(OnStartTimerEvent);
        AddListener<StopTimerEvent>(OnStopTimerEvent);
        AddListener<ResetTimerEvent>(OnResetTimerEvent);
        // Only elapsed-time events are relayed to OnTick; started, stopped, resetted and formatted
        // events are raised here without being listened to.
        AddListener<ElapsedTimerEvent>(OnTickEvent);
    }

    private void OnDisable()
    {
        RemoveListener<StartTimerEvent>(OnStartTimerEvent);
        RemoveListener<StopTimerEvent>(OnStopTimerEvent);
        RemoveListener<ResetTimerEvent>(OnResetTimerEvent);
        RemoveListener<ElapsedTimerEvent>(OnTickEvent);
    }

    private void OnTickEvent(ElapsedTimerEvent e)
    {
        if (OnTick != null)
        {
            // The total elapsed seconds: 1 min 5 s sends 65.
            OnTick.Invoke((float)e.Time.TotalSeconds);
        }
    }

    private void OnStartTimerEvent(StartTimerEvent e)
    {
        if (OnStartTimer != null)
        {
            OnStartTimer.Invoke();
        }
    }

    private void OnStopTimerEvent(StopTimerEvent e)
    {
        if (OnStopTimer != null)
        {
            OnStopTimer.Invoke();
        }
    }

    private void OnResetTimerEvent(ResetTimerEvent e)
    {
        if (OnResetTimer != null)
        {
            OnResetTimer.Invoke();
        }
    }

    /// <summary>
    /// Enables the timer.
    /// </summary>
    public void Enable()
    {
        _isEnabled = true;
    }

    /// <summary>
    /// Disables the timer.
    /// </summary>
    public void Disable()
    {
        _isEnabled = false;
    }

    /// <summary>
    /// Starts the timer by raising an <see cref="StartTimerEvent"/>.
    /// </summary>
    public void StartTimer()
    {
        // The enabled gate applies only to these requests; the OnTimer* forwards below always
        // raise.
        if (!_isEnabled)
        {
            return;
        }

        RaiseEvent(new StartTimerEvent());
    }

    /// <summary>
    /// Stops the timer by raising an <see cref="StopTimerEvent"/>.
    /// </summary>
    public void StopTimer()
    {
        if (!_isEnabled)
        {
            return;
        }

        RaiseEvent(new StopTimerEvent());
    }

    /// <summary>
    /// Resets the timer by raising an <see cref="ResetTimerEvent"/>.
    /// </summary>
    public void ResetTimer()
    {
        if (!_isEnabled)
        {
            return;
        }

        RaiseEvent(new ResetTimerEvent());
    }

    /// <summary>
    /// Forwards an <see cref="StartedTimerEvent"/>.
    /// </summary>
    /// <param name="timeSpan">The Timespan.</param>
    public void OnTimerStarted(System.TimeSpan timeSpan)
    {
        // Forwards the timer's own notification whether or not the timer is enabled.
        RaiseEvent(new StartedTimerEvent(timeSpan));
    }

    /// <summary>
    /// Forwards an <see cref="StoppedTimerEvent"/>.
    /// </summary>
    /// <param name="timeSpan">The Timespan.</param>
    public void OnTimerStopped(System.TimeSpan timeSpan)
    {
        RaiseEvent(new StoppedTimerEvent(timeSpan));
    }

    /// <summary>
    /// Forwards an <see cref="ResettedTimerEvent"/>.
    /// </summary>
    public void OnTimerResetted()
    {
        RaiseEvent(new ResettedTimerEvent());
    }

    /// <summary>
    /// Forwards an <see cref="ElapsedTimerEvent"/>.
    /// </summary>
    /// <param name="timeSpan">The Timespan.</param>
    public void OnTimerElapsedTime(System.TimeSpan timeSpan)
    {
        RaiseEvent(new ElapsedTimerEvent(timeSpan));
    }

    /// <summary>
    /// Forwards an <see cref="FormattedElapsedTimerEvent"/>.
    /// </summary>
    /// <param name="formattedTime">The formatted Time as a <see cref="string"/>
    /// that is used for the timer.</param>
    public void OnTimerFormattedElapsedTime(string formattedTime)
    {
        RaiseEvent(new FormattedElapsedTimerEvent(formattedTime));
    }
}
