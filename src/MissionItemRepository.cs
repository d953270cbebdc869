/*
 * Builds display data for every item of the "Missions" category: the mission's name and objective
 * texts, icon sprites loaded by path from Resources, and its unlock and bonus flags. Items flagged
 * as bonus also produce a BonusData entry in a second list, which holds three star thresholds
 * under the mission name. The constructor fills both lists once, in category order, and the
 * getters return array copies. Bonus lookups that miss fall back to a default BonusData with every
 * threshold at -1.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionItemRepository : Repository
{
    public const string Category = "Missions";

    public const string Mission_Name = "MissionName";
    public const string Mission_Description = "MissionDescription";
    public const string Mission_Objective_1 = "Objective1";
    public const string Mission_Objective_2 = "Objective2";
    public const string Mission_Objective_3 = "Objective3";
    public const string Mission_IsBonus = "IsBonus";

    public const string Icon_Mission = "MissionIcon";
    public const string Icon_Vehicle = "VehicleIcon";

    public const string StarOneCondition = "StarOneCondition";
    public const string StarTwoCondition = "StarTwoCondition";
    public const string StarThreeCondition = "StarThreeCondition";

    private List<MissionData> _missionData;
    private List<BonusData> _bonusDatas;

    public MissionItemRepository()
        : base(Category)
    {
        _missionData = new List<MissionData>();
        _bonusDatas = new List<BonusData>();

        // Polling runs only after both lists exist, because the base constructor has already
        // finished by this point.
        PollCategoryList();
    }

    protected override void GetItemFromCategory(JToken token)
    {
        MissionData data = new MissionData();

        string missionName = GetAsString(token, Type_Strings, Mission_Name,         Value);
        string description = GetAsString(token, Type_Strings, Mission_Description,  Value);
        string objective1 =  GetAsString(token, Type_Strings, Mission_Objective_1,  Value);
        string objective2 =  GetAsString(token, Type_Strings, Mission_Objective_2,  Value);
        string objective3 =  GetAsString(token, Type_Strings, Mission_Objective_3,  Value);

        // Textures are read from their path field rather than their value field. An empty or
        // unknown path makes Resources.Load return null, so the sprite stays unset.
        string missionIcon = GetAsString(token, Type_Textures, Icon_Mission,    Path);
        string vehicleIcon = GetAsString(token, Type_Textures, Icon_Vehicle,    Path);

        string isBonus = GetAsString(token, Type_Booleans, Mission_IsBonus,     Value);

        string isUnlocked = GetAsString(token, Type_Booleans, "IsUnlocked", Value);

        // The star thresholds are read for every mission but kept only when the mission is a bonus
        // one.
        string starOne =   GetAsString(token, Type_Numbers, StarOneCondition,   Value);
        string starTwo =   GetAsString(token, Type_Numbers, StarTwoCondition,   Value);
        string starThree = GetAsString(token, Type_Numbers, StarThreeCondition, Value);

        data.MissionDescription = description;
        data.MissionName = missionName;
        data.FirstObjectiveDescription = objective1;
        data.SecondObjectiveDescription = objective2;
        data.ThirdObjectiveDescription = objective3;
        data.MissionIcon = Resources.Load<Sprite>(missionIcon);
        data.VehicleIcon = Resources.Load<Sprite>(vehicleIcon);

        bool.TryParse(isBonus, out data.IsBonus);
        bool.TryParse(isUnlocked, out data.IsUnlocked);

        // Bonus missions go into both lists, so indexes in the two lists don't line up. For
        // missions A, bonus B and C, B is mission index 1 but bonus index 0.
        if(data.IsBonus == true)
        {
            BonusData bonusData = new BonusData();
            bonusData.Name = missionName;

            // A missing or unparsable threshold becomes 0 here, not the -1 that the name-only
            // constructor uses.
            int.TryParse(starOne, out bonusData.Star1);
            int.TryParse(starTwo, out bonusData.Star2);
            int.TryParse(starThree, out bonusData.Star3);

            _bonusDatas.Add(bonusData);
        }
       
        _missionData.Add(data);
    }

    public MissionData GetLastMission()
    {
        // Last() throws on an empty category.
        return _missionData.Last();
    }
    public MissionData GetDataByIndex(int index)
    {
        return _missionData[index];
    }
    public MissionData[] GetAll()
    {
        return _missionData.ToArray();
    }
    public BonusData[] GetAllBonusDatas()
    {
        return _bonusDatas.ToArray();
    }
    /// <summary>
    /// The loop scans the whole list without stopping, so with duplicate names the last match wins.
    /// When nothing matches, a new entry named DEFAULT_BONUS_DATA is returned instead of null.
    /// </summary>
    public BonusData GetBonusDataByName(string name)
    {
        BonusData data = null;

        foreach(BonusData d in _bonusDatas)
        {
            if(d.Name == name)
            {
                data = d;
            }
        }

        if(data == null)
        {
            return new BonusData(BonusData.DefaultBonusName);
        }

        return data;
    }
    public BonusData GetBonusDataByIndex(int index)
    {
        BonusData data = null;
        // Any out-of-range index, including a negative one, falls through to the default entry
        // instead of throwing.
        if(index >= 0 && index < _bonusDatas.Count)
        {
            data = _bonusDatas[index];
        }

        if(data == null)
        {
            data = new BonusData(BonusData.DefaultBonusName);
        }

        return data;
    }

    public class BonusData
    {
        /// <summary>
        /// Marks a threshold as unset; the name-only constructor fills all three stars with it.
        /// </summary>
        public const int DefaultValue = -1;
        public const string DefaultBonusName = "DEFAULT_BONUS_DATA";

        public string Name;
        public int Star1;
        public int Star2;
        public int Star3;

        public BonusData()
        {

        }

        public BonusData(string name) : this(name, DefaultValue, DefaultValue, DefaultValue)
        {

        }
        public BonusData(string name, int star1, int star2, int star3)
        {
            Name = name;
            Star1 = star1;
            Star2 = star2;
            Star3 = star3;
        }
    }
}
