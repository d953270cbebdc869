/*
 * Creates a bare item token through Item.CreateTokenItem with no extra properties. It records the
 * token's name, guid and the token itself in a new Item, appends that Item to the category's list
 * and returns the token. The category key must already exist in categoryItems.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor 
{
    public class EmptyTemplate : IItemDataTemplate 
    {
        public EmptyTemplate() { }

        public JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items) {
            return AddItem(category, categoryItems, items);
        }

        private JToken AddItem(string category, Dictionary<string, List<Item>> categoryItems, Query items)
        {
            JToken token = Item.CreateTokenItem(category, items);

            Item item = new Item();
            item.name = token["name"].ToString();
            item.guid = token["guid"].ToString();
            item.token = token;

            categoryItems[category].Add(item);
            return token;
        }
    }
}
