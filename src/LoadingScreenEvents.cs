using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;

/// <summary>
/// Event Handler for the <see cref="LoadingScreen"/>.
/// </summary>
public class LoadingScreenEvents : EventController
{
    /// <summary>
    /// Unity Event that is fired when the loading screen has been closed.
    /// </summary>
    public UnityEvent OnLoadingScreenClosed;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Removed again in OnDisable.
        AddListener<OnLoadinScreenClosedEvent>(onLoadingScreenClosed);
    }

    private void OnDisable()
    {
        RemoveListener<OnLoadinScreenClosedEvent>(onLoadingScreenClosed);
    }

    public void LoadingScreenClosed()
    {
        // Logs every close request.
        Debug.Log("OnLoadingScreenClosed");
        RaiseEvent(new OnLoadinScreenClosedEvent());
    }

    /// <summary>
    /// Lower-case name keeps the handler apart from the public UnityEvent field.
    /// </summary>
    private void onLoadingScreenClosed(OnLoadinScreenClosedEvent e)
    {
        if (OnLoadingScreenClosed != null)
        {
            OnLoadingScreenClosed.Invoke();
        }
    }
}
