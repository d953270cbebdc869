/*
 * Builds a destruction derby item from a token made by Item.CreateTokenItem. It seeds three
 * material asset slots, two mesh collections, eight numeric stats, two text fields and five type
 * fields. An Item holding the token's name, guid and the token itself is appended to the
 * category's list, and the same token is returned to the caller of Apply.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {

    public class DestructionDerbyTemplate : IItemDataTemplate {

        public DestructionDerbyTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }

        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            JToken token = Item.CreateTokenItem(category, items);

            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            JArray f_materials = token["properties"]["materials"] as JArray;
            Item.AddAssetProperty(f_materials, "Main");
            Item.AddAssetProperty(f_materials, "Addon");
            Item.AddAssetProperty(f_materials, "Extra");

            JArray f_mcollection = token["properties"]["meshesCollection"] as JArray;

            // AddCollection's return value is kept here so that the new collection's items array
            // can be handed straight to AddToCollection; Main is set up before Addon.
            JObject mainCollection = Item.AddCollection(f_mcollection, "Main");
            Item.AddToCollection(mainCollection["items"] as JArray);

            JObject addonCollection = Item.AddCollection(f_mcollection, "Addon");
            Item.AddToCollection(addonCollection["items"] as JArray);

            JArray f_numbers = token["properties"]["numbers"] as JArray;
            Item.AddFieldProperty(f_numbers, "Health", true);
            Item.AddFieldProperty(f_numbers, "Damage", true);
            Item.AddFieldProperty(f_numbers, "Defense", true);
            Item.AddFieldProperty(f_numbers, "Speed", true);
            Item.AddFieldProperty(f_numbers, "HardPrice", true);
            Item.AddFieldProperty(f_numbers, "ReturnScrapValue", true);
            Item.AddFieldProperty(f_numbers, "ReinforceCost", true);
            Item.AddFieldProperty(f_numbers, "SortIndex", true);

            JArray f_strings = token["properties"]["strings"] as JArray;
            Item.AddFieldProperty(f_strings, "Title", true);
            Item.AddFieldProperty(f_strings, "Description", true);

            JArray f_types = token["properties"]["types"] as JArray;
            // Type fields pass false as the last argument, whereas the numbers and strings above
            // pass true.
            Item.AddFieldProperty(f_types, "Class", false);
            Item.AddFieldProperty(f_types, "Tier", false);
            Item.AddFieldProperty(f_types, "Rarity", false);
            Item.AddFieldProperty(f_types, "Sponsor", false);
            Item.AddFieldProperty(f_types, "UniqueSet", false);

            // The Item is registered only after every property is seeded; a missing category key
            // throws KeyNotFoundException at this point.
            categoryItems[category].Add(item);
            return token;
        }
    }
}
