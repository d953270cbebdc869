/*
 * Keeps the player's progress in one static PlayerProgressData, stored as JSON under a single
 * PlayerPrefs key. Init must run first: it loads the stored JSON or, when there is none, builds a
 * fresh file from the mission, skin and barrier repositories. Lookups by ID or index return the
 * live objects inside that file. Every unlock or star change edits those objects in place and then
 * writes the whole file back with Save. Stars are chosen by bit flags, and only non-bonus missions
 * add to the star total.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

/// <summary>
/// Root object serialized by JsonUtility; its fields must stay public and serializable to be
/// written.
/// </summary>
[Serializable]
public class PlayerProgressData
{
    public MissionProgressData[] MissionProgressDatas;
    public SkinProgressData[] SkinProgressData;
    public BarrierData[] BarriersData;
    public int TotalStars;
}

[Serializable]
public class MissionProgressData
{
    public string ID;
    public bool IsUnlocked;
    public bool IsBonus;
    /// <summary>
    /// Set by UnlockStar; each star can be unlocked only once.
    /// </summary>
    public bool FirstStarUnlocked;
    public bool SecondStarUnlocked;
    public bool ThirdStarUnlocked;
}
[Serializable]
public class SkinProgressData
{
    public string ID;
    public bool IsUsed;
    public bool IsOwned;
    public bool IsCompletePack;
    /// <summary>
    /// Vehicles unlocked within the pack, newest first; the array stays null until the first
    /// UnlockSkin call.
    /// </summary>
    public string[] VehicleIDs;
}

[Serializable]
public class BarrierData
{
    public int ID;
    public int Stars;
    public int BarrierAfterMission;
    public bool IsEndBarrier;
    /// <summary>
    /// Not read from the category, so it starts false in a fresh file.
    /// </summary>
    public bool IsUnlocked;
}

public static class SaveSystem
{
    /// <summary>
    /// Bit flags that can be combined: 3 means the first and second star, 7 means all three.
    /// </summary>
    public const int FirstStar = 1;
    public const int SecondStar = 2;
    public const int ThirdStar = 4;

    private const string PLAYER_PREFS_KEY = "SaveFileKey";

    /// <summary>
    /// Null until Init loads or builds it; the getters below throw until then.
    /// </summary>
    private static PlayerProgressData _saveFile;

    private static bool _isInstantiated;

    public static void Clear()
    {
        // Removes only the stored copy. The in-memory file and the Init flag stay as they are, so
        // the next Save writes the file back.
        PlayerPrefs.DeleteKey(PLAYER_PREFS_KEY);
    }
    public static void Init()
    {
        // Later calls do nothing, so a loaded file is not reloaded or rebuilt.
        if (_isInstantiated == true)
        {
            return;
        }

        bool isLoaded = Load();
        if (isLoaded == false)
        {
            Setup();
        }

        _isInstantiated = true;
    }
    public static bool Load()
    {
        // Returns false and leaves the in-memory file untouched when no key is stored or the JSON
        // parses to null.
        if (PlayerPrefs.HasKey(PLAYER_PREFS_KEY) == false)
        {
            return false;
        }

        string jsonText = PlayerPrefs.GetString(PLAYER_PREFS_KEY);
        if (jsonText == null)
        {
            return false;
        }

        PlayerProgressData saveFile = JsonUtility.FromJson<PlayerProgressData>(jsonText);
        if (saveFile == null)
        {
            return false;
        }

        _saveFile = saveFile;

        return true;
    }
    public static bool Save()
    {
        // The whole file is written every time, and PlayerPrefs.Save flushes it to disk right
        // away.
        string jsonText = JsonUtility.ToJson(_saveFile);
        if (jsonText == null)
        {
            return false;
        }

        PlayerPrefs.SetString(PLAYER_PREFS_KEY, jsonText);
        PlayerPrefs.Save();

        return true;
    }
    /// <summary>
    /// Builds a new file from the repositories without saving it; it is first written on the next
    /// Save. TotalStars starts at 0.
    /// </summary>
    public static void Setup()
    {
        MissionProgressDataItemRepository missionItemRepo = new MissionProgressDataItemRepository();
        MissionProgressData[] missions = missionItemRepo.GetAllMissions();

        SkinProgressDataItemRepository skinItemRepo = new SkinProgressDataItemRepository();
        SkinProgressData[] skins = skinItemRepo.GetAll();

        BarrierItemRepository barrierItemRepo = new BarrierItemRepository();
        BarrierData[] barrierDatas = barrierItemRepo.GetAllBarriers();

        _saveFile = new PlayerProgressData();
        _saveFile.MissionProgressDatas = missions;
        _saveFile.SkinProgressData = skins;
        _saveFile.BarriersData = barrierDatas;
    }

    public static PlayerProgressData GetSaveFile()
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        return _saveFile;
    }

    public static MissionProgressData[] GetAllMissions()
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        return _saveFile.MissionProgressDatas;
    }

    public static SkinProgressData[] GetAllSkins()
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        return _saveFile.SkinProgressData;
    }

    public static int GetTotalStars()
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        return _saveFile.TotalStars;
    }
    public static void AddStars(int amount)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        // The amount isn't checked, so a negative value subtracts and the total can drop below
        // zero.
        _saveFile.TotalStars += amount;

        Save();
    }
    public static void SubtractStars(int amount)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        _saveFile.TotalStars -= amount;

        Save();
    }

    /// <summary>
    /// star is a mask of the flags above. For example, star 5 on a non-bonus mission with no stars
    /// sets the first and third flags and adds 1 twice, so the total rises by 2; calling again with
    /// 5 adds nothing. A bonus mission gets its flags set but never adds to the total.
    /// GetMissionByID throws for an unknown ID.
    /// </summary>
    public static void UnlockStar(string id, int star)
    {
        MissionProgressData missionData = GetMissionByID(id);
        if (missionData != null)
        {
            if(missionData.FirstStarUnlocked == false && (star & FirstStar) == FirstStar)
            {
                missionData.FirstStarUnlocked = true;
                if(missionData.IsBonus == false)
                {
                    // Each AddStars call also saves, and the method saves once more at the end.
                    AddStars(1);
                } 
            }

            if(missionData.SecondStarUnlocked == false && (star & SecondStar) == SecondStar)
            {
                missionData.SecondStarUnlocked = true;
                if(missionData.IsBonus == false)
                {
                    AddStars(1);
                }
            }

            if(missionData.ThirdStarUnlocked == false && (star & ThirdStar) == ThirdStar)
            {
                missionData.ThirdStarUnlocked = true;
                if(missionData.IsBonus == false)
                {
                    AddStars(1);
                }
            }
        }

        Save();
    }

    public static MissionProgressData GetMissionByID(string id)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        MissionProgressData[] missions = _saveFile.MissionProgressDatas;
        if(missions == null)
        {
            throw new NullReferenceException("missions in the savefile is empty");
        }

        if (id == null)
        {
            throw new ArgumentNullException("id");
        }

        MissionProgressData result = null;
        // The first match wins; IDs are mission names, so duplicate names resolve to the earliest
        // one.
        foreach (MissionProgressData data in missions)
        {
            if(data.ID == id)
            {
                result = data;
                break;
            }
        }

        if(result == null)
        {
            throw new NullReferenceException("could not find a mission with the id " + id);
        }

        return result;
    }
    public static MissionProgressData GetMissionByIndex(int index)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        MissionProgressData[] missions = _saveFile.MissionProgressDatas;
        if(missions == null)
        {
            throw new NullReferenceException("missions in the savefile is empty");
        }

        if (index < 0 || index > missions.Length -1)
        {
            throw new IndexOutOfRangeException("index");
        }

        return missions[index];
    }

    public static SkinProgressData GetSkinByID(string id)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        SkinProgressData[] skins = _saveFile.SkinProgressData;
        if(skins == null)
        {
            throw new NullReferenceException("skins in the savefile is empty");
        }

        if (id == null)
        {
            throw new ArgumentNullException("id");
        }

        SkinProgressData result = null;
        foreach (SkinProgressData data in skins)
        {
            if(data.ID == id)
            {
                result = data;
                break;
            }
        }

        if(result == null)
        {
            throw new NullReferenceException("could not find a skin with the id " + id);
        }

        return result;
    }
    public static SkinProgressData GetSkinByIndex(int index)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        SkinProgressData[] skins = _saveFile.SkinProgressData;
        if(skins == null)
        {
            throw new NullReferenceException("skins in the savefile is empty");
        }

        if (index < 0 || index > skins.Length - 1)
        {
            throw new IndexOutOfRangeException("index");
        }

        return skins[index];
    }
    public static void UnlockSkinPackByID(string packName)
    {
        // Marks the whole pack as owned without touching its VehicleIDs.
        SkinProgressData data = GetSkinByID(packName);
        data.IsOwned = true;
        Save();
    }
    public static void UnlockSkinPackByIndex(int index)
    {
        SkinProgressData data = GetSkinByIndex(index);
        data.IsOwned = true;
        Save();
    }
    public static void UnlockSkinByID(string packName, string vehicleName)
    {
        SkinProgressData data = GetSkinByID(packName);
        string[] oldIDs = data.VehicleIDs;

        // The new name is prepended: ["A"] with vehicle "B" becomes ["B", "A"]. A name already in
        // the array is added again.
        string[] newIDs = new string[oldIDs == null? 1 : oldIDs.Length + 1];
        newIDs[0] = vehicleName;
        if (oldIDs != null)
        {
            oldIDs.CopyTo(newIDs, 1);
        }

        data.VehicleIDs = newIDs;

        Save();
    }
    public static void UnlockSkinByIndex(int index, string vehicleName)
    {
        SkinProgressData data = GetSkinByIndex(index);
        string[] oldIDs = data.VehicleIDs;

        // Same prepend as UnlockSkinByID, but the pack is found by array index.
        string[] newIDs = new string[oldIDs == null ? 1 : oldIDs.Length + 1];
        newIDs[0] = vehicleName;
        if (oldIDs != null)
        {
            oldIDs.CopyTo(newIDs, 1);
        }

        data.VehicleIDs = newIDs;

        Save();
    }

    public static BarrierData GetBarrierByIndex(int index)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        BarrierData[] barrierDatas = _saveFile.BarriersData;
        if(barrierDatas == null)
        {
            throw new NullReferenceException("barriers in the savefile is empty");
        }

        if (index < 0 || index > barrierDatas.Length - 1)
        {
            throw new IndexOutOfRangeException("index");
        }

        return barrierDatas[index];
    }
    /// <summary>
    /// The first barrier with a matching ID wins.
    /// </summary>
    public static BarrierData GetBarrierByID(int id)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        BarrierData[] barrierDatas = _saveFile.BarriersData;
        if(barrierDatas == null)
        {
            throw new NullReferenceException("barriers in the savefile is empty");
        }

        BarrierData result = null;
        foreach(BarrierData data in barrierDatas)
        {
            if(data.ID == id)
            {
                result = data;
                break;
            }
        }

        if(result == null)
        {
            throw new NullReferenceException("could not find a barrier with the id " + id);
        }

        return result;
    }
    public static void UnlockBarrierByIndex(int index)
    {
        BarrierData barrierData = GetBarrierByIndex(index);
        barrierData.IsUnlocked = true;
        Save();
    }
    public static void UnlockBarrierByID(int id)
    {
        BarrierData barrierData = GetBarrierByID(id);
        barrierData.IsUnlocked = true;
        Save();
    }

    /// <summary>
    /// Unlocks the first locked mission whose predecessor in the array has the ID currentID, then
    /// stops. For example, with A unlocked and B and C locked, currentID "A" unlocks B, and a later
    /// call with "B" unlocks C. Index 0 has no predecessor and is compared with itself, so a locked
    /// first mission is unlocked by its own ID. The file is saved even when nothing matched.
    /// </summary>
    public static void UnlockNextMission(string currentID)
    {
        if (_saveFile == null)
        {
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");
        }

        MissionProgressData[] missions = _saveFile.MissionProgressDatas;
        if (missions == null)
        {
            throw new NullReferenceException("missions");
        }

        for (int i = 0; i < missions.Length; i++)
        {
            MissionProgressData mission = missions[i];
            if (mission == null)
            {
                continue;
            }

            // Skipping unlocked missions means a repeated call with the same ID unlocks nothing
            // further.
            if (mission.IsUnlocked == true)
            {
                continue;
            }

            MissionProgressData previousMission = missions[i > 0 ? i - 1 : 0];
            if (previousMission.ID == currentID)
            {
                mission.IsUnlocked = true;
                break;
            }
        }

        Save();
    }

    /// <summary>
    /// A null barrier counts as locked.
    /// </summary>
    public static bool CheckIfBarrierIsUnlocked(BarrierData barrier)
    {
        if (barrier == null)
        {
            return false;
        }

        if (barrier.IsUnlocked == true)
        {
            return true;
        }

        return false;
    }

}
