using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {
    /// <summary>
    /// Creates a new item of one category: appends its token to items, adds an Item to the
    /// category's list and returns the token.
    /// </summary>
    public interface IItemDataTemplate {
        JToken Apply(string category, Dictionary<string, List<Item>> categoryItems, Query items);
    }
}
