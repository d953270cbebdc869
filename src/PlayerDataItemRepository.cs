/*
 * Collects two string lists from the "PlayerData" category: vehicle names and the bonus skin
 * order. Each comes from the items of a strings collection. Every item in the category is read, so
 * several items append their entries one after another.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class PlayerDataItemRepository : Repository
{
    public const string Category = "PlayerData";

    public const string VehicleNames = "VehicleNames";
    public const string Items = "items";
    public const string BonusSkinOrder = "BonusSkinOrder";

    private List<string> _vehicleNames;
    private List<string> _bonusSkinOrder;

    public PlayerDataItemRepository()
        : base(Category)
    {
        _vehicleNames = new List<string>();
        _bonusSkinOrder = new List<string>();

        PollCategoryList();
    }

    protected override void GetItemFromCategory(JToken token)
    {
        // Both collections are required: a missing one yields null here, and the foreach below
        // then throws.
        JArray vehicleNamesArray = GetAsJtoken(token, Type_StringsCollection, VehicleNames, Items) as JArray;
        JArray bonusArray = GetAsJtoken(token, Type_StringsCollection, BonusSkinOrder, Items) as JArray;

        foreach (JToken t in vehicleNamesArray)
        {
            // Each collection entry stores its text under "value".
            _vehicleNames.Add(t[Value].ToString());
        }
        foreach(JToken b in bonusArray)
        {
            _bonusSkinOrder.Add(b[Value].ToString());
        }
    }

    public string[] GetAllVehicleNames()
    {
        return _vehicleNames.ToArray();
    }
    public string[] GetBonusSkinOrder()
    {
        return _bonusSkinOrder.ToArray();
    }
}
