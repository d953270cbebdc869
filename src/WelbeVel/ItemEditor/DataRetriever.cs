/*
 * Static helpers that read item and player data out of the JSON held by ResourceDatabase. The
 * filters go through Query.Where and Result, and each filter can narrow a given collection instead
 * of the whole item list, so calls can be chained as GetBaseItemOfSet does. The stat getters find
 * a named entry under properties.numbers and parse its value. CreateItemDataObject turns one item
 * token into an ItemData, filling dictionaries keyed by entry name from each properties section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;

using UnityEngine;

namespace WelbeVel.ItemEditor
{
    public class DataRetriever
    {
        /// <summary>
        /// Shared output slot for the float getters; TryParse sets it to 0 when the value text is
        /// not a number.
        /// </summary>
        private static float returnValue;

        public static float GetScrap()
        {
            // Scrap is kept as text in the player profile, and float.Parse throws if that text is
            // not numeric.
            return float.Parse(ResourceDatabase.CreatePlayerQuery().Token["scrap"].ToString());
        }

        public static void SetScrap(float value)
        {
            // Stored as a JSON string rather than a number, and GetPlayerSaveData serializes it in
            // that form.
            ResourceDatabase.CreatePlayerQuery().Token["scrap"] = value.ToString();
        }

        public static JToken GetItemByGuid(string guid)
        {
            // SingleOrDefault gives null when no item matches and throws if two items share the
            // guid.
            return ResourceDatabase.CreateQuery().Token.SingleOrDefault(x => x["guid"].ToString() == guid);
        }

        public static JToken GetItemByName(string name)
        {
            return ResourceDatabase.CreateQuery().Token.SingleOrDefault(x => x["name"].ToString() == name);
        }

        public static IEnumerable<JToken> GetCategory(
            string category,
            IEnumerable<JToken> customCollection = null
        )
        {
            // Category is matched through the five-argument Where overload; a given
            // customCollection is passed in place of null, which lets callers narrow an earlier
            // result.
            return customCollection != null ?
                       ResourceDatabase.CreateQuery().Where("category", category, customCollection, string.Empty, string.Empty).Result() :
                       ResourceDatabase.CreateQuery().Where("category", category, null, string.Empty, string.Empty).Result();
        }

        public static IEnumerable<JToken> GetClass(
            string className,
            IEnumerable<JToken> customCollection = null
        )
        {
            // Unlike category and set, class is matched through the six-argument Where with the
            // "properties" and "types" keys, the same form that GetRarity and GetTier use.
            return customCollection != null ?
                       ResourceDatabase.CreateQuery().Where("Class", "name", className, "properties", "types", customCollection).Result() :
                       ResourceDatabase.CreateQuery().Where("Class", "name", className, "properties", "types", null).Result();
        }

        public static IEnumerable<JToken> GetRarity(
            string rarityName,
            IEnumerable<JToken> customCollection = null
        )
        {
            return customCollection != null ?
                       ResourceDatabase.CreateQuery().Where("Rarity", "name", rarityName, "properties", "types", customCollection).Result() :
                       ResourceDatabase.CreateQuery().Where("Rarity", "name", rarityName, "properties", "types", null).Result();
        }

        public static IEnumerable<JToken> GetTier(
            string tierName,
            IEnumerable<JToken> customCollection = null
        )
        {
            return customCollection != null ?
                       ResourceDatabase.CreateQuery().Where("Tier", "name", tierName, "properties", "types", customCollection).Result() :
                       ResourceDatabase.CreateQuery().Where("Tier", "name", tierName, "properties", "types", null).Result();
        }

        public static IEnumerable<JToken> GetSet(string setName, IEnumerable<JToken> customCollection = null)
        {
            return customCollection != null ?
                       ResourceDatabase.CreateQuery().Where("set", setName, customCollection, string.Empty, string.Empty).Result() :
                       ResourceDatabase.CreateQuery().Where("set", setName, null, string.Empty, string.Empty).Result();
        }

        /// <summary>
        /// The filters are chained: set, then "Common" rarity, then "Tier_1", each narrowing the
        /// previous result. The one remaining item whose category equals categoryType is returned,
        /// null if there is none, and an exception is thrown if there are several.
        /// </summary>
        public static JToken GetBaseItemOfSet(string setName, string categoryType, IEnumerable<JToken> customCollection = null)
        {
            IEnumerable<JToken> collection = GetSet(setName);
            collection = GetRarity("Common", collection);
            collection = GetTier("Tier_1", collection);

            return collection.SingleOrDefault(x => x["category"].ToString() == categoryType.ToString());
        }

        /// <summary>
        /// Single throws when properties.numbers has no "Health" entry or more than one; a value
        /// that is not numeric gives 0.
        /// </summary>
        public static float GetHealth(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "Health")["value"].ToString(), out returnValue);
            return returnValue;
        }

        public static float GetDefense(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "Defense")["value"].ToString(), out returnValue);
            return returnValue;
        }

        public static float GetDamage(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "Damage")["value"].ToString(), out returnValue);
            return returnValue;
        }

        public static float GetSpeed(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "Speed")["value"].ToString(), out returnValue);
            return returnValue;
        }

        public static float GetHardPrice(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "HardPrice")["value"].ToString(), out returnValue);

            return returnValue;
        }

        public static float GetScrapReturnValue(JToken item)
        {
            float.TryParse(item["properties"]["numbers"].Single(x => x["name"].ToString() == "ReturnScrapValue")["value"].ToString(), out returnValue);
            return returnValue;
        }

        public static float GetDurability(JToken item, int level)
        {
            // The entry name is built from the level, so level 3 looks up "DurabilityL3"; a level
            // with no entry yields 0.
            float.TryParse(item["properties"]["numbers"].SingleOrDefault(x => x["name"].ToString() == "DurabilityL" + level)?["value"].ToString(), out returnValue);
            return returnValue;
        }

        /// <summary>
        /// Reads from properties.strings rather than numbers; Single throws if the Description
        /// entry is missing or repeated.
        /// </summary>
        public static string GetDescription(JToken item, int level)
        {
            return item["properties"]["strings"].Single(x => x["name"].ToString() == "Description")["value"].ToString();
        }


        public static string GetTag(JToken item, int level)
        {
            return item["properties"]["strings"].Single(x => x["name"].ToString() == "Tag")["value"].ToString();
        }

        public static string GetIconPath(JToken item)
        {
            return item["icon"]["path"].ToString();
        }

        /// <summary>
        /// Every properties section read below must be present, because a missing one yields a null
        /// token and the loop over it throws.
        /// </summary>
        public static ItemData CreateItemDataObject(JToken item)
        {
            ItemData data = new ItemData();

            data.Name = item["name"].ToString();
            data.IconPath = item["icon"]["path"].ToString();
            data.Guid = item["guid"].ToString();

            JToken itemChildren = item["properties"]["strings"];
            foreach (var i in itemChildren)
            {
                FieldData<string> field = new FieldData<string>();
                field.Name = i["name"].ToString();
                field.Value = i["value"].ToString();
                // Enum.Parse throws when the location text is not the name of a DataLocation
                // member.
                field.Location = (DataLocation)Enum.Parse(typeof(DataLocation), i["location"].ToString());
                // Add throws if two entries in one section share a name, which aborts the whole
                // conversion.
                data.Strings.Add(i["name"].ToString(), field);
            }

            itemChildren = item["properties"]["numbers"];
            foreach (var i in itemChildren)
            {
                FieldData<float> field = new FieldData<float>();
                field.Name = i["name"].ToString();
                float value;
                // A value that is not numeric is stored as 0 instead of failing.
                float.TryParse(i["value"].ToString(), out value);
                field.Value = value;
                field.Location = (DataLocation)Enum.Parse(typeof(DataLocation), i["location"].ToString());
                data.Numbers.Add(i["name"].ToString(), field);
            }

            itemChildren = item["properties"]["types"];
            foreach (var i in itemChildren)
            {
                // Type entries keep their value as raw text, with no location.
                TypeData t = new TypeData();
                t.Name = i["name"].ToString();
                t.Value = i["value"].ToString();
                data.Types.Add(i["name"].ToString(), t);
            }

            itemChildren = item["properties"]["audio"];
            PopulateAssetField(data, data.Audio, itemChildren);

            itemChildren = item["properties"]["textures"];
            PopulateAssetField(data, data.Textures, itemChildren);

            itemChildren = item["properties"]["materials"];
            PopulateAssetField(data, data.Materials, itemChildren);

            itemChildren = item["properties"]["meshes"];
            PopulateAssetField(data, data.Meshes, itemChildren);

            itemChildren = item["properties"]["meshesCollection"];
            PopulateCollection(data, data.MeshesCollection, itemChildren);

            itemChildren = item["properties"]["texturesCollection"];
            PopulateCollection(data, data.TexturesCollection, itemChildren);

            itemChildren = item["properties"]["materialsCollection"];
            PopulateCollection(data, data.MaterialsCollection, itemChildren);

            itemChildren = item["properties"]["audioCollection"];
            PopulateCollection(data, data.AudioCollection, itemChildren);

            itemChildren = item["properties"]["stringsCollection"];
            PopulateFieldCollection<string>(data, data.StringsCollection, itemChildren);

            itemChildren = item["properties"]["numbersCollection"];
            PopulateFieldCollection<float>(data, data.NumbersCollection, itemChildren);

            return data;
        }

        /// <summary>
        /// The display name falls back to the entry name when assetName is absent or empty, so
        /// {name:"Hit", assetName:""} gives Name "Hit"; the dictionary key is always the entry
        /// name.
        /// </summary>
        private static void PopulateAssetField(ItemData data, Dictionary<string, AssetData> dic, JToken collection)
        {
            foreach (var i in collection)
            {
                AssetData assetData = new AssetData();
                assetData.Path = i["path"].ToString();
                if (i["assetName"] != null && !string.IsNullOrEmpty(i["assetName"].ToString()))
                    assetData.Name = i["assetName"].ToString();
                else
                    assetData.Name = i["name"].ToString();

                dic.Add(i["name"].ToString(), assetData);
            }
        }

        private static void PopulateCollection(ItemData data, Dictionary<string, AssetCollection> dic, JToken collection)
        {
            foreach (var i in collection)
            {
                AssetCollection ac = new AssetCollection();
                ac.Name = i["name"].ToString();

                int count = i["items"].Count();
                // An empty items array leaves Items null rather than making a zero-length array,
                // so readers must check for null.
                ac.Items = count <= 0 ? null : new AssetData[count];
                int index = 0;
                // The index advances for every entry, so positions in Items line up with positions
                // in the JSON array.
                foreach (var j in i["items"])
                {
                    if (j != null)
                    {
                        ac.Items[index] = new AssetData();

                        // Unlike PopulateAssetField, there is no fallback here: an item without
                        // assetName keeps a null Name, and one without path keeps a null Path.
                        if (j["assetName"] != null && !string.IsNullOrEmpty(j["assetName"].ToString()))
                        {
                            ac.Items[index].Name = j["assetName"].ToString();
                        }
                        if (j["path"] != null)
                        {
                            ac.Items[index].Path = j["path"].ToString();
                        }
                    }
                    index++;
                }

                dic.Add(i["name"].ToString(), ac);
            }
        }

        private static void PopulateFieldCollection<T>(ItemData data, Dictionary<string, FieldCollection<T>> dic, JToken collection)
        {
            // Any T other than string takes the float branch; the calls in this class use only
            // string and float.
            bool isString = typeof(T) == typeof(string);

            foreach (var i in collection)
            {
                FieldCollection<T> s = new FieldCollection<T>();
                s.Name = i["name"].ToString();
                s.Items = new FieldData<T>[i["items"].Count()];

                int index = 0;

                foreach (var j in i["items"])
                {
                    s.Items[index] = new FieldData<T>();
                    // The explicit string cast yields null for a missing "name" instead of
                    // throwing, as ToString would.
                    s.Items[index].Name = (string)j["name"];

                    // The as casts view s at its concrete type, so the typed Value can be set
                    // without converting through T.
                    if (isString)
                        ((s as FieldCollection<string>).Items[index]).Value = j["value"].ToString();
                    else
                    {
                        float value;
                        float.TryParse(j["value"].ToString(), out value);
                        ((s as FieldCollection<float>).Items[index]).Value = value;
                    }

                    index++;
                }

                // A duplicate collection name makes Add throw.
                dic.Add(i["name"].ToString(), s);
            }
        }
    }
}
