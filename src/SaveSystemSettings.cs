/*
 * Editor asset loaded from Resources by PATH, with context-menu actions for testing the save
 * system. GetDefaultSaveFile rebuilds missions and skins from the repositories and stores the
 * result in the serialized field, replacing whatever was there. Barriers and the star total are
 * left at their defaults.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SaveSystemSettings", menuName = "WelbeVel/SaveSystem/Settings")]
public class SaveSystemSettings : ScriptableObject
{
    public const string PATH = "SaveSystemSettings";

    [SerializeField] private PlayerProgressData _saveFile;

    public PlayerProgressData GetDefaultSaveFile()
    {
        MissionProgressDataItemRepository missionItemRepo = new MissionProgressDataItemRepository();
        MissionProgressData[] missions = missionItemRepo.GetAllMissions();

        SkinProgressDataItemRepository skinItemRepo = new SkinProgressDataItemRepository();
        SkinProgressData[] skins = skinItemRepo.GetAll();

        _saveFile = new PlayerProgressData();
        _saveFile.MissionProgressDatas = missions;
        _saveFile.SkinProgressData = skins;

        return _saveFile;
    }

    public static SaveSystemSettings GetInstance()
    {
        // Returns null if no asset named SaveSystemSettings is under a Resources folder.
        return Resources.Load<SaveSystemSettings>(PATH);
    }

    #region TEST

    [ContextMenu("TEST - Load")]
    void Load()
    {
        // Init already loads or builds the file. The second Load re-reads the stored JSON, and
        // when none exists it leaves Init's fresh file in place.
        SaveSystem.Init();
        SaveSystem.Load();
    }

    [ContextMenu("TEST - Save")]
    void Save()
    {
        SaveSystem.Init();
        SaveSystem.Save();
    }

    [ContextMenu("TEST - CheckSaveFile")]
    void CheckSaveFile()
    {
        // Throws unless Init has run in this session, for example through one of the actions
        // above.
        PlayerProgressData data = SaveSystem.GetSaveFile();
        Debug.Log("Missions Count : " + data.MissionProgressDatas.Length);
        Debug.Log("Skins Count : " + data.SkinProgressData.Length);

        Debug.Log("Get Missions\n---------------------------------");
        foreach(MissionProgressData mission in data.MissionProgressDatas)
        {
            Debug.Log("ID: " + mission.ID);
            Debug.Log("IsUnlocked: " + mission.IsUnlocked);
        }

        Debug.Log("Get Skins\n---------------------------------");
        foreach(SkinProgressData skin in data.SkinProgressData)
        {
            Debug.Log("ID: " + skin.ID);
            Debug.Log("IsOwned: " + skin.IsOwned);
            Debug.Log("IsUsed: " + skin.IsUsed);
        }

        Debug.Log("Get Misc\n---------------------------------");
        Debug.Log("Stars: " + data.TotalStars);
    }

    #endregion
}
