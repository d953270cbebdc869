/*
 * At Awake, hands the current mission's name to the inherited rate-me logic; an editor menu item
 * shows it.
 */
using UnityEngine;

public class RateMeControllerAutomaticLevelCheck : RateMeController
{
    void Awake()
    {
        MissionData missionData = MissionInfoHandler.CurrentMissionData;
        if (missionData == null)
            throw new System.NullReferenceException("missionData");

        SetCurrentMission(missionData.MissionName);
    }

    [ContextMenu("Show")]
    public void TestShow()
    {
        Show();
    }
}
