using UnityEngine;
using UnityEngine.Events;
using WelbeVel.Events.Impl;
using WelbeVel.Events.Api;

/// <summary>
/// Event Handler for the <see cref="StarCounter"/>.
/// </summary>
public class StarCounterEvents : EventController
{
    /// <summary>
    /// UnityEvent that is invoked when a Star should be activated.
    /// </summary>
    public ActivateStarEvnt OnActivateStar;

    /// <summary>
    /// UnityEvent that is invoked when a Star should be deactivated.
    /// </summary>
    public DeactivateStarEvnt OnDeactivateStar;

    /// <summary>
    /// Separate serializable classes give activation and deactivation their own inspector fields;
    /// both carry the star index.
    /// </summary>
    [System.Serializable]
    public class ActivateStarEvnt : UnityEvent<int> { }

    [System.Serializable]
    public class DeactivateStarEvnt : UnityEvent<int> { }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Removed again in OnDisable.
        AddListener<ActivateStarEvent>(OnActivateStarEvent);
        AddListener<DeactivateStarEvent>(OnDeactivateStarEvent);
    }

    private void OnDisable()
    {
        RemoveListener<ActivateStarEvent>(OnActivateStarEvent);
        RemoveListener<DeactivateStarEvent>(OnDeactivateStarEvent);
    }

    private void OnActivateStarEvent(ActivateStarEvent e)
    {
        if (OnActivateStar != null)
        {
            // Passes on the star index carried by the event.
            OnActivateStar.Invoke(e.Index);
        }
    }

    private void OnDeactivateStarEvent(DeactivateStarEvent e)
    {
        if (OnDeactivateStar != null)
        {
            OnDeactivateStar.Invoke(e.Index);
        }
    }

    /// <summary>
    /// Raises an <see cref="ActivateStarEvent"/>.
    /// </summary>
    /// <param name="index">The Index of the Star to activate.</param>
    public void ActivateStar(int index)
    {
        RaiseEvent(new ActivateStarEvent(index));
    }

    /// <summary>
    /// Raises an <see cref="DeactivateStarEvent"/>.
    /// </summary>
    /// <param name="index">The Index of the Star to deactivate.</param>
    public void DeactivateStar(int index)
    {
        RaiseEvent(new DeactivateStarEvent(index));
    }

    #region HelperFunctions
    /// <summary>
    /// Editor-only test entries that always target star 0.
    /// </summary>
    [ContextMenu("Activate")]
    public void TestActivate()
    {
        ActivateStar(0);
    }

    [ContextMenu("Deactivate")]
    public void TestDeactivate()
    {
        DeactivateStar(0);
    }
    #endregion
}
