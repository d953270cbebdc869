/*
 * Checks the item database layer: the repositories and DataRetriever read the bundled data, Query
 * filters its JSON tokens, and each item template adds an item that its repository can read back.
 * The base class unloads ResourceDatabase before each test, so counts such as nine items at start
 * and ten after one template apply hold in every test. An item is a JSON object with a category, a
 * name, a guid and a properties object that groups named entries by type, such as strings, numbers
 * and booleans. Where, Apply and Set all work on that shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using WelbeVel.ItemEditor;
using WelbeVel.Tools;
using Xunit;

public class ItemDataTests : GameTest
{
    /// <summary>
    /// Exposes Repository's GetTokenByName for the barrier category, so a raw token can be read by
    /// item name.
    /// </summary>
    private class NamedBarriers : Repository
    {
        public NamedBarriers() : base(BarrierItemRepository.Category) { }

        public JToken Get(string name) { return GetTokenByName(name); }
    }

    [Fact]
    public void ItemDatabase_RepositoriesGiveWhatDbHolds()
    {
        ResourceDatabase.Init();

        var missions = new MissionItemRepository();
        // The data holds four missions; only the first is unlocked, and the last is the bonus.
        Assert.Equal(new[] { "Parking", "Dumping", "Bulldozing", "Bonus Digging" }, missions.GetAll().Select(m => m.MissionName));
        Assert.Equal(new[] { true, false, false, false }, missions.GetAll().Select(m => m.IsUnlocked));
        Assert.True(missions.GetLastMission().IsBonus);
        var bonus = missions.GetBonusDataByName("Bonus Digging");
        Assert.Equal(new[] { 60, 90, 120 }, new[] { bonus.Star1, bonus.Star2, bonus.Star3 });
        // Asking for bonus data of a mission that is not a bonus gives star thresholds of -1
        // rather than null.
        Assert.Equal(-1, missions.GetBonusDataByName("Parking").Star1);

        var progress = new MissionProgressDataItemRepository().GetAllMissions();
        Assert.Equal(new[] { "Parking", "Dumping", "Bulldozing", "Bonus Digging" }, progress.Select(m => m.ID));
        Assert.True(progress[3].IsBonus);

        var skins = new SkinProgressDataItemRepository().GetAll();
        Assert.Equal(new[] { "Default", "Bonus", "Gold" }, skins.Select(s => s.ID));
        Assert.True(skins[0].IsOwned && skins[0].IsUsed && skins[2].IsCompletePack);
        Assert.False(skins[1].IsOwned);

        var barrier = new BarrierItemRepository().GetAllBarriers().Single();
        Assert.Equal(new[] { 1, 3, 2 }, new[] { barrier.ID, barrier.Stars, barrier.BarrierAfterMission });

        var playerData = new PlayerDataItemRepository();
        Assert.Equal(new[] { "Excavator", "Bulldozer", "Loader" }, playerData.GetAllVehicleNames());
        // The bonus skin order differs from the vehicle order; MissionSave hands out the bonus
        // skin in this order.
        Assert.Equal(new[] { "Loader", "Excavator", "Bulldozer" }, playerData.GetBonusSkinOrder());

        Assert.Equal("Barriers", new NamedBarriers().Get("Barrier 1")["category"].ToString());
    }

    [Fact]
    public void DataRetriever_LooksUpItemsCategoriesAndTheProfile()
    {
        Assert.Equal(3, DataRetriever.GetCategory("Skins").Count());
        Assert.Equal("Missions", DataRetriever.GetItemByName("Mission Parking")["category"].ToString());
        Assert.Null(DataRetriever.GetItemByName("Nothing"));

        var data = DataRetriever.CreateItemDataObject(DataRetriever.GetItemByName("Player Data"));
        Assert.Equal(new[] { "Loader", "Excavator", "Bulldozer" }, data.StringsCollection["BonusSkinOrder"].Items.Select(i => i.Value));

        // Scrap is read from the player save bytes: after the raw bytes are replaced with a
        // profile whose scrap is the string "7", it reads as 7, and putting the earlier bytes back
        // brings back 25.
        Assert.Equal(0f, DataRetriever.GetScrap());
        DataRetriever.SetScrap(25f);
        Assert.Equal(25f, DataRetriever.GetScrap());
        byte[] saved = ResourceDatabase.GetPlayerSaveData();
        ResourceDatabase.SetPlayerSaveData(Encoding.UTF8.GetBytes("{\"playerProfile\":{\"scrap\":\"7\"}}"));
        Assert.Equal(7f, DataRetriever.GetScrap());
        ResourceDatabase.SetPlayerSaveData(saved);
        Assert.Equal(25f, DataRetriever.GetScrap());
    }

    [Fact]
    public void Query_FiltersNestedPropertiesAndResetsOnResult()
    {
        // One Query is reused: Result returns the filtered tokens and clears the filters, so the
        // next Result without filters sees all nine items.
        var query = ResourceDatabase.CreateQuery();
        // This Where matches the entry named MissionName whose value is Dumping, reached by
        // walking properties and then strings.
        var dumping = query.Where("category", "Missions").Where("MissionName", "name", "Dumping", "properties", "strings").Result().Single();
        Assert.Equal("Mission Dumping", dumping["name"].ToString());

        Assert.Equal(9, query.Result().Count());
        Assert.Contains("Barrier 1", query.WhereExists("icon").Result().Cast<JProperty>().Where(p => p.Name == "name").Select(p => p.Value.ToString()));
        // WhereExists with two keys finds nothing here, because no item has both.
        Assert.Empty(query.WhereExists("price", "icon").Result());

        // An element without the named child, as a new item's empty list, is skipped.
        var partial = new Query(JArray.Parse("[{'p':{'t':[{'name':'Class','value':'A'}]}},{'p':{'t':[]}}]"));
        Assert.Single(partial.Where("Class", "name", "A", "p", "t").Result());
    }

    [Theory]
    [InlineData(Condition.Equal, new[] { 2 })]
    [InlineData(Condition.LessThan, new[] { 1 })]
    [InlineData(Condition.LessOrEqual, new[] { 1, 2 })]
    [InlineData(Condition.GreaterThan, new[] { 3 })]
    [InlineData(Condition.GreaterOrEqual, new[] { 2, 3 })]
    [InlineData(Condition.NotEqual, new[] { 1, 3 })]
    [InlineData(Condition.Proximity, new[] { 2, 3 })]
    public void Query_WhereComparesNumbersByCondition(Condition condition, int[] expected)
    {
        var query = new Query(JArray.Parse("[{'s':{'n':1}},{'s':{'n':2}},{'s':{'n':3}}]"));
        // Proximity is tried with 2.5 and picks 2 and 3; the other conditions compare against 2,
        // and each data row lists the values they must keep.
        float value = condition == Condition.Proximity ? 2.5f : 2f;

        var found = query.Where("n", condition, value, "s").Result().Select(t => t["s"].Value<int>("n"));

        Assert.Equal(expected, found);
    }

    public static IEnumerable<object[]> Templates()
    {
        yield return new object[] { new BarrierItemTemplate(), "Barriers" };
        yield return new object[] { new DestructionDerbyTemplate(), "Derby" };
        yield return new object[] { new EmptyTemplate(), "Empty" };
        yield return new object[] { new MissionItemTemplate(), "Missions" };
        yield return new object[] { new PlayerDataItemTemplate(), "PlayerData" };
        yield return new object[] { new SkinItemTemplate(), "Skins" };
    }

    [Theory]
    [MemberData(nameof(Templates))]
    public void Template_AddsANewItemOfItsCategory(IItemDataTemplate template, string category)
    {
        // Each template gets a fresh list for its category, which must end up with exactly one
        // Item whose token and guid match the added token.
        var lists = new Dictionary<string, List<Item>> { { category, new List<Item>() } };

        JToken token = template.Apply(category, lists, ResourceDatabase.CreateQuery());

        // Nine items in the data plus the one added gives ten, and the new token is appended last.
        Assert.Equal(10, ResourceDatabase.GetAllItems().Count());
        Assert.Same(token, ResourceDatabase.GetAllItems().Last());
        Assert.Equal(category, token["category"].ToString());
        var item = lists[category].Single();
        Assert.Same(token, item.token);
        Assert.Equal(token["guid"].ToString(), item.guid);
        Assert.NotNull(DataRetriever.CreateItemDataObject(token));
    }

    private static JToken Apply(IItemDataTemplate template, string category)
    {
        var lists = new Dictionary<string, List<Item>> { { category, new List<Item>() } };
        return template.Apply(category, lists, ResourceDatabase.CreateQuery());
    }

    /// <summary>
    /// Finds the one entry with the given name in the token's property group of that type and
    /// replaces its value; Single throws if the template wrote none or more than one.
    /// </summary>
    private static void Set(JToken token, string type, string name, object value)
    {
        token["properties"][type].Single(x => x["name"].ToString() == name)["value"] = JToken.FromObject(value);
    }

    [Fact]
    public void Template_WritesTheKeysItsRepositoryReads()
    {
        JToken barrier = Apply(new BarrierItemTemplate(), "Barriers");
        // Numbers are written as strings such as "3", and the repository reads them back as int.
        Set(barrier, "numbers", "BarrierAfterMission", "3");

        JToken mission = Apply(new MissionItemTemplate(), "Missions");
        Set(mission, "strings", "MissionName", "Crane");
        Set(mission, "booleans", "IsBonus", "True");
        Set(mission, "numbers", "StarOneCondition", "10");
        Set(mission, "numbers", "StarThreeCondition", "30");
        // A second new mission left unnamed: two items now share the template's name.
        Apply(new MissionItemTemplate(), "Missions");

        JToken player = Apply(new PlayerDataItemTemplate(), "PlayerData");
        // AddFieldToCollection appends a field to the first strings collection of the player data
        // and returns it, so its value can be set to the new vehicle name.
        Item.AddFieldToCollection(player["properties"]["stringsCollection"][0]["items"] as JArray)["value"] = "Crane";

        JToken derby = Apply(new DestructionDerbyTemplate(), "Derby");
        Set(derby, "numbers", "HardPrice", "5");

        Assert.Equal(3, new BarrierItemRepository().GetAllBarriers().Last().BarrierAfterMission);
        // The second, unnamed mission does not hide the one named Crane; its unset second-star
        // threshold reads as 0.
        var bonus = new MissionItemRepository().GetBonusDataByName("Crane");
        Assert.Equal(new[] { 10, 0, 30 }, new[] { bonus.Star1, bonus.Star2, bonus.Star3 });
        Assert.Equal("Crane", new PlayerDataItemRepository().GetAllVehicleNames().Last());
        // GetHardPrice reads the HardPrice number from the token it is given, here 5.
        Assert.Equal(5f, DataRetriever.GetHardPrice(derby));
    }
}
