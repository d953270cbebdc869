using WelbeVel.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Helper class to forward the description of the current mission.
/// </summary>
public class CollectMissionDescription : MonoBehaviour
{
    /// <summary>
    /// Unity Event that is fired when the action <see cref="Show"/> is invoked.
    /// </summary>
    public OnSendMessageEvent OnDescriptionCollected;

    /// <summary>
    /// A concrete serializable subclass lets the string event appear in the inspector.
    /// </summary>
    [System.Serializable]
    public class OnSendMessageEvent : UnityEngine.Events.UnityEvent<string> { }

    /// <summary>
    /// Invokes the <see cref="OnDescriptionCollected"/> and passes the collected
    /// description of the current mission.
    /// <para />
    /// This method can be bound as callback inside the editor.
    /// </summary>
    public void Show()
    {
        MissionData currentMissionData = MissionInfoHandler.CurrentMissionData;
        // With no current mission, listeners receive string.Empty instead of being skipped.
        string description = string.Empty;
        if (currentMissionData != null)
        {
            description = currentMissionData.MissionDescription;
        }
        if (OnDescriptionCollected != null)
        {
            OnDescriptionCollected.Invoke(description);
        }
    }
}
