/*
 * Builds a barrier item. Item.CreateTokenItem makes a token for the category, and three numeric
 * fields and one boolean flag are added to it. The token's name, guid and the token itself are
 * then wrapped in an Item, which is appended to the category's list before the token is returned.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {

    public class BarrierItemTemplate : IItemDataTemplate {

        public BarrierItemTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }

        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            JToken token = Item.CreateTokenItem(category, items);

            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            JArray f_numbers = token["properties"]["numbers"] as JArray;
            Item.AddFieldProperty(f_numbers, "ID", true);
            Item.AddFieldProperty(f_numbers, "Stars", true);
            Item.AddFieldProperty(f_numbers, "BarrierAfterMission", true);

            JArray f_bools = token["properties"]["booleans"] as JArray;
            Item.AddFieldProperty(f_bools, "IsEndBarrier", true);

            // The dictionary indexer throws KeyNotFoundException when the category key is absent,
            // so the key must exist before Apply is called.
            categoryItems[category].Add(item);
            return token;
        }
    }
}
