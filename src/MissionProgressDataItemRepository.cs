/*
 * Reads the same "Missions" category as the display repository but keeps only the progress fields:
 * the mission name as ID, plus the unlock and bonus flags, in category order. The save system uses
 * these records as the starting mission progress.
 */
using System.Collections.Generic;

public class MissionProgressDataItemRepository : Repository
{
    public const string Category = "Missions";

    public const string Mission_Name   = "MissionName";
    public const string Mission_IsUnlocked  = "IsUnlocked";
    public const string Mission_Stars_Unlocked = "StarsUnlocked";
    public const string Mission_Is_Bonus = "IsBonus";

    private List<MissionProgressData> _missions;

    public MissionProgressDataItemRepository()
        : base(Category)
    {
        _missions = new List<MissionProgressData>();

        PollCategoryList();
    }

    protected override void GetItemFromCategory(Newtonsoft.Json.Linq.JToken token)
    {
        MissionProgressData data = new MissionProgressData();

        string isBonus       = GetAsString(token, Type_Booleans, Mission_Is_Bonus, Value);
        string isUnlocked    = GetAsString(token, Type_Booleans, Mission_IsUnlocked,  Value);
        string missionName   = GetAsString(token, Type_Strings,  Mission_Name,   Value);

        // The mission name doubles as the ID that SaveSystem's lookups and unlock calls match on.
        data.ID = missionName;

        // Star flags are not read from the category, so they start false.
        bool.TryParse(isUnlocked,   out data.IsUnlocked);
        bool.TryParse(isBonus, out data.IsBonus);

        _missions.Add(data);
    }

    public MissionProgressData GetDataByIndex(int index)
    {
        return _missions[index];
    }
    public MissionProgressData[] GetAllMissions()
    {
        return _missions.ToArray();
    }
}
