/*
 * On Awake, copies the three star conditions for the current mission, looked up by mission name in
 * a freshly created item repository, onto a bonus objective component on this object.
 */
using UnityEngine;

public class BonusDataSetter : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		BonusObjective bonusTracker = GetComponent<BonusObjective>();

        // Without a bonus objective on this object, no lookup happens.
        if (bonusTracker != null)
        {
            MissionData mission = MissionInfoHandler.CurrentMissionData;
            MissionItemRepository itemRepository = new MissionItemRepository();

            MissionItemRepository.BonusData bonusByMission = itemRepository.GetBonusDataByName(mission.MissionName);

            Debug.Log(bonusByMission.Name);


            bonusTracker.StarOneCondition = bonusByMission.Star1;
            bonusTracker.StarTwoCondition = bonusByMission.Star2;
            bonusTracker.StarThreeCondition = bonusByMission.Star3;


        }
	}
}
