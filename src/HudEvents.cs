using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

/// <summary>
/// Event Handler for the <see cref="Hud"/>.
/// </summary>
public class HudEvents : EventController
{
    /// <summary>
    /// UnityEvent that is invoked when the Pause Button is pressed.
    /// </summary>
    public UnityEvent OnPauseButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Resume Button is pressed.
    /// </summary>
    public UnityEvent OnResumeButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Help Button is pressed.
    /// </summary>
    public UnityEvent OnHelpeButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Camera Button is pressed.
    /// </summary>
    public UnityEvent OnCameraButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Next Button is pressed.
    /// </summary>
    public UnityEvent OnNextButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Home Button is pressed.
    /// </summary>
    public UnityEvent OnHomeButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Restart Button is pressed.
    /// </summary>
    public UnityEvent OnRestartButtonPressed;

    /// <summary>
    /// UnityEvent that is invoked when the Mission Complete Screen should be displayed.
    /// </summary>
    public MissionCompleteScreenEvent OnShowMissionCompleteScreen;

    /// <summary>
    /// UnityEvent that is invoked when the Mission Complete Screen should be hidden.
    /// </summary>
    public UnityEvent OnHideMissionCompleteScreen;

    /// <summary>
    /// A concrete serializable subclass lets the generic UnityEvent appear in the inspector.
    /// </summary>
    [System.Serializable]
    public class MissionCompleteScreenEvent : UnityEvent<MissionComplete> { }

    /// <summary>
    /// Each AddListener has a matching RemoveListener in OnDisable. Adding one without the other
    /// leaves a handler attached while this object is disabled.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        AddListener<OnPauseEvent>(OnPause);
        AddListener<OnResumeEvent>(OnResume);
        AddListener<OnHelpEvent>(OnHelp);
        AddListener<OnCameraEvent>(OnCamera);
        AddListener<OnNextEvent>(OnNext);
        AddListener<OnHomeEvent>(OnHome);
        AddListener<OnRestartEvent>(OnRestart);
        AddListener<OnShowMissionCompleteEvent>(OnShowMissionComplete);
        AddListener<OnHideMissionCompleteEvent>(OnHideMissionComplete);
    }

    private void OnDisable()
    {
        RemoveListener<OnPauseEvent>(OnPause);
        RemoveListener<OnResumeEvent>(OnResume);
        RemoveListener<OnHelpEvent>(OnHelp);
        RemoveListener<OnCameraEvent>(OnCamera);
        RemoveListener<OnNextEvent>(OnNext);
        RemoveListener<OnHomeEvent>(OnHome);
        RemoveListener<OnRestartEvent>(OnRestart);
        RemoveListener<OnShowMissionCompleteEvent>(OnShowMissionComplete);
        RemoveListener<OnHideMissionCompleteEvent>(OnHideMissionComplete);
    }

    // Methods for the HUD to call.
    public void PauseButtonPressed()
    {
        // The button methods only raise events (Next first moves the current mission on). The
        // inspector-bound UnityEvents are invoked only from the listeners below, so they fire only
        // while those listeners are registered.
        RaiseEvent(new OnPauseEvent());
    }

    public void ResumeButtonPressed()
    {
        RaiseEvent(new OnResumeEvent());
    }

    public void HelpButtonPressed()
    {
        RaiseEvent(new OnHelpEvent());
    }

    public void CameraButtonPressed()
    {
        RaiseEvent(new OnCameraEvent());
    }

    public void NextButtonPressed()
    {
        MissionInfoHandler.SetCurrentMissionToNextMission();
        RaiseEvent(new OnNextEvent());
    }

    public void HomeButtonPressed()
    {
        RaiseEvent(new OnHomeEvent());
    }

    public void RestartButtonPressed()
    {
        RaiseEvent(new OnRestartEvent());
    }

    public void ShowMissionCompleteScreen(MissionComplete missionComplete)
    {
        // The MissionComplete travels inside the event, so every listener gets the same instance.
        RaiseEvent(new OnShowMissionCompleteEvent(missionComplete));
    }

    public void HideMissionCompleteScreen()
    {
        RaiseEvent(new OnHideMissionCompleteEvent());
    }

    private void OnPause(OnPauseEvent e)
    {
        // Covers a UnityEvent field that was never assigned.
        if (OnPauseButtonPressed != null)
        {
            OnPauseButtonPressed.Invoke();
        }
    }

    private void OnResume(OnResumeEvent e)
    {
        if (OnResumeButtonPressed != null)
        {
            OnResumeButtonPressed.Invoke();
        }
    }

    private void OnHelp(OnHelpEvent e)
    {
        if (OnHelpeButtonPressed != null)
        {
            OnHelpeButtonPressed.Invoke();
        }
    }

    private void OnCamera(OnCameraEvent e)
    {
        if (OnCameraButtonPressed != null)
        {
            OnCameraButtonPressed.Invoke();
        }
    }

    private void OnNext(OnNextEvent e)
    {
        if (OnNextButtonPressed != null)
        {
            OnNextButtonPressed.Invoke();
        }
    }

    private void OnHome(OnHomeEvent e)
    {
        if (OnHomeButtonPressed != null)
        {
            OnHomeButtonPressed.Invoke();
        }
    }

    private void OnRestart(OnRestartEvent e)
    {
        if (OnRestartButtonPressed != null)
        {
            OnRestartButtonPressed.Invoke();
        }
    }

    private void OnShowMissionComplete(OnShowMissionCompleteEvent e)
    {
        if (OnShowMissionCompleteScreen != null)
        {
            // Passes on the payload the event was raised with.
            OnShowMissionCompleteScreen.Invoke(e.MissionComplete);
        }
    }

    private void OnHideMissionComplete(OnHideMissionCompleteEvent e)
    {
        if (OnHideMissionCompleteScreen != null)
        {
            OnHideMissionCompleteScreen.Invoke();
        }
    }
}
