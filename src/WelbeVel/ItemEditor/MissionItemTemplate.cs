/*
 * Builds a mission item. Apply forwards to AddItem, which gets a fresh token from
 * Item.CreateTokenItem and adds named fields to its strings, booleans, numbers and textures
 * arrays. It then registers an Item carrying the token's name, guid and the token itself under the
 * category.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {

    public class MissionItemTemplate : IItemDataTemplate {

        public MissionItemTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }
        
        /// <summary>
        /// Seeds a mission with text, flags, three star thresholds and two icon textures.
        /// </summary>
        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items){
            JToken token = Item.CreateTokenItem(category, items);

            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            // Each property array is looked up by key and cast with as, so a missing or non-array
            // entry yields null here rather than throwing.
            JArray f_strings = token["properties"]["strings"] as JArray;
            Item.AddFieldProperty(f_strings, "MissionName", true);
            Item.AddFieldProperty(f_strings, "MissionDescription", true);
            Item.AddFieldProperty(f_strings, "Objective1", true);
            Item.AddFieldProperty(f_strings, "Objective2", true);
            Item.AddFieldProperty(f_strings, "Objective3", true);

            JArray f_bools = token["properties"]["booleans"] as JArray;
            Item.AddFieldProperty(f_bools, "IsBonus", true);
            Item.AddFieldProperty(f_bools, "IsUnlocked", true);

            JArray f_numbers = token["properties"]["numbers"] as JArray;
            Item.AddFieldProperty(f_numbers, "StarOneCondition", true);
            Item.AddFieldProperty(f_numbers, "StarTwoCondition", true);
            Item.AddFieldProperty(f_numbers, "StarThreeCondition", true);

            JArray f_textures = token["properties"]["textures"] as JArray;
            Item.AddAssetProperty(f_textures, "MissionIcon");
            Item.AddAssetProperty(f_textures, "VehicleIcon");
                        
            // The category list must already exist. The returned token is the same object that
            // item.token references, so later edits to it show through the stored Item.
            categoryItems[category].Add(item);
            return token;
        }
    }
}
