/*
 * Builds a skin item token with one name string, four ownership and purchase flags, and one Icon
 * texture. It then registers an Item holding the token's name, guid and the token under the
 * category, and returns the token.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {
    public class SkinItemTemplate : IItemDataTemplate {

        public SkinItemTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }

        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            JToken token = Item.CreateTokenItem(category, items);

            // Name and guid are read with ToString, so a token lacking either key throws
            // NullReferenceException here and nothing is registered.
            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            JArray f_strings = token["properties"]["strings"] as JArray;
            Item.AddFieldProperty(f_strings, "SkinName", true);

            JArray f_bools = token["properties"]["booleans"] as JArray;
            Item.AddFieldProperty(f_bools, "IsBuyable", true);
            Item.AddFieldProperty(f_bools, "IsUsed", true);
            Item.AddFieldProperty(f_bools, "IsOwned", true);
            Item.AddFieldProperty(f_bools, "IsCompletePack", true);

            JArray f_textures = token["properties"]["textures"] as JArray;
            Item.AddAssetProperty(f_textures, "Icon");

            categoryItems[category].Add(item);
            return token;
        }
    }
}
