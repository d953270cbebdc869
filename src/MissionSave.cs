/*
 * Records a finished mission. OnMissionComplete unlocks the next mission and saves the earned star
 * value under the mission title. For a bonus mission completed with the third star, it also
 * unlocks the next bonus skin. That path reads the bonus skin ID from entry BonusSkinIndex of the
 * skin progress data, the unlock order from player data and the unlocked vehicle IDs from the
 * save. It then asks SkinOrderUnlock for the next ID, saves it and raises OnSkinUnlocked with it.
 */
using UnityEngine;
using UnityEngine.Events;

public class MissionSave : MonoBehaviour
{
    [System.Serializable]
    public class SkinUnlockedEvent : UnityEvent<string> {}

    public const int BonusSkinIndex = 1;
    public SkinUnlockedEvent OnSkinUnlocked;

    public void OnMissionComplete(MissionComplete missionCompleteData)
    {
        // The bonus check uses the mission currently selected in MissionInfoHandler, while saving
        // uses the title carried in missionCompleteData.
        MissionData missionData = MissionInfoHandler.CurrentMissionData;
        string missionName = missionCompleteData.Title;
        bool star1 = missionCompleteData.ShowObjective1Star;
        bool star2 = missionCompleteData.ShowObjective2Star;
        bool star3 = missionCompleteData.ShowObjective3Star;
        int starValue = GetStarValue(star1, star2, star3);

        // Both saves run before the null check below, so progress is stored even when that check
        // throws.
        SaveSystem.UnlockNextMission(missionCompleteData.Title);
        SaveSystem.UnlockStar(missionName, starValue);

        if (missionData == null)
        {
            throw new System.NullReferenceException("missionData");
        }

        if (missionData.IsBonus)
        {
            if (star3)
            {
                UnlockBonusSkin();
            }
        }
    }

    private void UnlockBonusSkin()
    {
        string bonusSkinID = GetBonusSkinID();
        string[] skinOrder = GetSkinOrderList();
        SkinOrderUnlock skinOrderUnlock = new SkinOrderUnlock(skinOrder);

        string[] unlockedSkins = GetUnlockedSkins(bonusSkinID);
        // The next ID is chosen from the configured order, given the vehicle IDs already unlocked
        // for the bonus skin.
        string id = skinOrderUnlock.GetNextUnlock(unlockedSkins);

        SaveSystem.UnlockSkinByID(bonusSkinID, id);

        if (OnSkinUnlocked != null)
        {
            OnSkinUnlocked.Invoke(id);
        }
    }

    private string GetBonusSkinID()
    {
        SkinProgressDataItemRepository skinRepository = new SkinProgressDataItemRepository();

        if (skinRepository == null)
        {
            throw new System.NullReferenceException("skinRepository");
        }

        SkinProgressData skinData = skinRepository.GetDataByIndex(BonusSkinIndex);

        if (skinData == null)
        {
            throw new System.NullReferenceException("skinData");
        }

        return skinData.ID;
    }

    private string[] GetSkinOrderList()
    {
        PlayerDataItemRepository repository = new PlayerDataItemRepository();
        return repository.GetBonusSkinOrder();
    }

    private string[] GetUnlockedSkins(string id)
    {
        var skin = SaveSystem.GetSkinByID(id);
        return skin.VehicleIDs;
    }

    private int GetStarValue(bool star1, bool star2, bool star3)
    {
        // Adds the SaveSystem constant for each star earned, giving 0 when none were earned.
        return (star1 ? SaveSystem.FirstStar : 0) + (star2 ? SaveSystem.SecondStar : 0) + (star3 ? SaveSystem.ThirdStar : 0);
    }
}
