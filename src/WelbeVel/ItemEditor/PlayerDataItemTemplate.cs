/*
 * Builds a player data item whose only seeded properties are two named string collections in the
 * token's stringsCollection array. The resulting Item is appended to the category's list and the
 * token is returned.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor 
{

    public class PlayerDataItemTemplate : IItemDataTemplate {

        public PlayerDataItemTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }

        /// <summary>
        /// Player data gets the two string collections that its repository reads. The category key
        /// must already exist in categoryItems.
        /// </summary>
        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            JToken token = Item.CreateTokenItem(category, items);

            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            JArray f_collections = token["properties"]["stringsCollection"] as JArray;
            // The objects returned by AddCollection are discarded, so unlike the derby mesh
            // collections, nothing is passed to AddToCollection.
            Item.AddCollection(f_collections, "VehicleNames");
            Item.AddCollection(f_collections, "BonusSkinOrder");
         
            categoryItems[category].Add(item);
            return token;
        }
    }
}
