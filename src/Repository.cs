/*
 * Base class for the category repositories. The constructor fetches a named category of JSON items
 * and indexes them by name. Derived constructors then call PollCategoryList, which passes each
 * item to their GetItemFromCategory override. Property reads go through GetAsString or
 * GetAsJtoken, which find a property by its type group and name.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class Repository
{
    public const string Properties = "properties";
    public const string Name = "name";
    public const string Value = "value";
    public const string Path = "path";

    public const string Type_Numbers = "numbers";
    public const string Type_Strings = "strings";
    public const string Type_Textures = "textures";
    public const string Type_Booleans = "booleans";
    public const string Type_StringsCollection = "stringsCollection";

    protected IEnumerable<JToken> _category;
    protected Dictionary<string, JToken> _categoryTokens;

    public Repository(string categoryName)
    {
        _category = GetCategory(categoryName);
        // Items are grouped by name so that duplicate names don't make ToDictionary throw. Only
        // the first item with a given name enters the index, while _category still holds all of
        // them.
        _categoryTokens = _category.GroupBy(t => t[Name].ToString()).ToDictionary(g => g.Key, g => g.First());
    }

    protected JToken GetTokenByName(string name)
    {
        // An empty index is treated the same as a missing one.
        if(_categoryTokens == null || _categoryTokens.Count <= 0)
        {
            throw new NullReferenceException("_categoryTokens");
        }

        if (_categoryTokens.ContainsKey(name) == false)
        {
            throw new Exception("can't find a token with name : " + name);
        }

        return _categoryTokens[name];
    }

    protected IEnumerable<JToken> GetCategory(string categoryName)
    {
        return WelbeVel.ItemEditor.DataRetriever.GetCategory(categoryName, null);
    }

    protected string GetAsString(JToken item,
        string type,
        string name,
        string value)
    {
        // Example: type "numbers" and name "Stars" find the entry in item.properties.numbers whose
        // name is "Stars" and return its value field as text. No match returns an empty string,
        // and two matches make SingleOrDefault throw.
        JToken t = item[Properties][type].SingleOrDefault(x => x[Name].ToString() == name);
        return t == null ? string.Empty : t[value].ToString();
    }
    protected JToken GetAsJtoken(JToken item,
        string type,
        string name,
        string value)
    {
        JToken t = item[Properties][type].SingleOrDefault(x => x[Name].ToString() == name);
        // Same lookup as GetAsString, but it returns the raw token so callers can read arrays; a
        // missing property gives null.
        return t == null ? null : t[value];
    }

    protected JToken GetItemByName(string name)
    {
        return WelbeVel.ItemEditor.DataRetriever.GetItemByName(name);
    }

    protected virtual void PollCategoryList()
    {
        // Items are visited in category order, so the derived lists keep that order.
        foreach(JToken t in _category)
        {
            GetItemFromCategory(t);
        }
    }
    protected virtual void GetItemFromCategory(JToken token)
    {
    }
}
