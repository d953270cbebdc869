/*
 * Reads each item of the "Skins" category into a SkinProgressData record keyed by skin name,
 * carrying the owned, used and complete-pack flags. These records seed the save file's skin
 * progress.
 */
using System.Collections.Generic;

public class SkinProgressDataItemRepository : Repository
{
    public const string Category = "Skins";

    public const string Skin_Name = "SkinName";
    public const string Skin_IsBuyable = "IsBuyable";
    public const string Skin_IsUsed = "IsUsed";
    public const string Skin_IsOwned = "IsOwned";
    public const string Skin_IsCompletePack = "IsCompletePack";

    private List<SkinProgressData> _skins;

    public SkinProgressDataItemRepository()
        : base(Category)
    {
        _skins = new List<SkinProgressData>();

        PollCategoryList();
    }

    protected override void GetItemFromCategory(Newtonsoft.Json.Linq.JToken token)
    {
        SkinProgressData data = new SkinProgressData();

        string skinName    = GetAsString(token, Type_Strings, Skin_Name,       Value);
        string isOwned     = GetAsString(token, Type_Booleans, Skin_IsOwned,    Value);
        string isUsed      = GetAsString(token, Type_Booleans, Skin_IsUsed,     Value);
        string isComplete  = GetAsString(token, Type_Booleans, Skin_IsCompletePack,     Value);

        // The skin name is the ID that SaveSystem's skin lookups and unlocks match on.
        data.ID = skinName;

        // A missing or unparsable flag stays false. VehicleIDs is left null here and is filled
        // later by SaveSystem's skin unlocks.
        bool.TryParse(isOwned, out data.IsOwned);
        bool.TryParse(isUsed,  out data.IsUsed);
        bool.TryParse(isComplete, out data.IsCompletePack);

        _skins.Add(data);
    }

    public SkinProgressData GetDataByIndex(int index)
    {
        return _skins[index];
    }
    public SkinProgressData[] GetAll()
    {
        return _skins.ToArray();
    }
}
