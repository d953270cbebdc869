/*
 * Reads every item of the "Barriers" category into BarrierData records, one per item and in
 * category order; the save system copies these records into a fresh save file.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class BarrierItemRepository : Repository
{
    public const string Category = "Barriers";

    public const string ID = "ID";
    public const string Stars = "Stars";
    public const string IsEndBarrier = "IsEndBarrier";
    public const string BarrierAfterMission = "BarrierAfterMission";

    private List<BarrierData> _barriers;

    public BarrierItemRepository()
        : base(Category)
    {
        _barriers = new List<BarrierData>();

        // Polling must run here, after the list exists: the base constructor runs first and only
        // loads the category, so polling from there would add to a null list.
        PollCategoryList();
    }

    protected override void GetItemFromCategory(JToken token)
    {
        BarrierData data = new BarrierData();
        string id = GetAsString(token, Type_Numbers, ID, Value);
        string stars = GetAsString(token, Type_Numbers, Stars, Value);
        string isEndBarrier = GetAsString(token, Type_Booleans, IsEndBarrier, Value);
        string barrierAfterMission = GetAsString(token, Type_Numbers, BarrierAfterMission, Value);

        // A missing property comes back as an empty string, so TryParse fails and the field stays
        // 0 (false for the bool); a Stars value of "3" gives 3.
        int.TryParse(id, out data.ID);
        int.TryParse(stars, out data.Stars);
        int.TryParse(barrierAfterMission, out data.BarrierAfterMission);

        bool.TryParse(isEndBarrier, out data.IsEndBarrier);

        _barriers.Add(data);
    }

    public BarrierData[] GetAllBarriers()
    {
        return _barriers.ToArray();
    }
}
