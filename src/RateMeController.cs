using UnityEngine;

/// <summary>
/// Asks the player to rate the game: Show opens the rate panel, for the mission last set.
/// </summary>
public class RateMeController : MonoBehaviour
{
    public GameObject RatePanel;

    protected string currentMission;

    public void SetCurrentMission(string missionName)
    {
        currentMission = missionName;
    }

    public void Show()
    {
        if (RatePanel != null)
        {
            RatePanel.SetActive(true);
        }
    }
}
