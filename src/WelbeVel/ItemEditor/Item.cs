/*
 * Builds an item's JSON tree with Newtonsoft's LINQ-to-JSON types. CreateTokenItem parses the
 * CreateToken template, gives it a new GUID, name and category, has ValidatePropertyObjects attach
 * an empty "properties" object of arrays, and appends it to the array a Query wraps. The Add
 * helpers append blank entries to those arrays and return each one for the caller to fill.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WelbeVel.Tools;

namespace WelbeVel.ItemEditor {
    public class Item {
        public string guid;
        public string name;
        public JToken token;

        /// <summary>
        /// Appends a named asset entry whose uguid, path, absolutePath and assetName start as empty
        /// strings.
        /// </summary>
        public static JObject AddAssetProperty(JArray token, string name) {
            JObject newAssetToken = new JObject();
            newAssetToken["name"] = name;

            newAssetToken["uguid"] = string.Empty;
            newAssetToken["path"] = string.Empty;
            newAssetToken["absolutePath"] = string.Empty;
            newAssetToken["assetName"] = string.Empty;

            token.Add(newAssetToken);

            return newAssetToken;
        }

        /// <summary>
        /// With addLocation false the entry gets no "location" key at all, not a zero one.
        /// </summary>
        public static JObject AddFieldProperty(JArray token, string name, bool addLocation = true) {
            JObject newFieldToken = new JObject();
            newFieldToken["name"] = name;
            newFieldToken["value"] = string.Empty;

            if (addLocation) {
                newFieldToken["location"] = 0;
            }

            token.Add(newFieldToken);

            return newFieldToken;
        }

        /// <summary>
        /// Returns early whenever "properties" exists, even if some of its arrays are absent; this
        /// also keeps JObject.Add from meeting an existing key, which would throw.
        /// </summary>
        public static void ValidatePropertyObjects(JObject token) {
            if (token["properties"] != null) {
                return;
            }

            token.Add("properties", JObject.Parse("{'types':[],'strings':[],'numbers':[], 'booleans':[], 'textures':[], 'materials':[], 'meshes':[], 'audio':[]," +
                "'stringsCollection':[],'numbersCollection':[], 'materialsCollection':[], 'texturesCollection':[], 'meshesCollection':[], 'audioCollection':[]}"));
        }

        /// <summary>
        /// The "items" array starts empty and is filled through AddToCollection or the
        /// AddField...ToCollection helpers.
        /// </summary>
        public static JObject AddCollection(JArray collectionToken, string name) {
            JObject newCollectionToken = new JObject();
            newCollectionToken["name"] = name;
            newCollectionToken["items"] = new JArray();

            collectionToken.Add(newCollectionToken);

            return newCollectionToken;
        }

        /// <summary>
        /// Same blank asset fields as AddAssetProperty, but with no "name" key.
        /// </summary>
        public static JObject AddToCollection(JArray list) {
            JObject newAssetProperty = new JObject();
            newAssetProperty["uguid"] = string.Empty;
            newAssetProperty["path"] = string.Empty;
            newAssetProperty["absolutePath"] = string.Empty;
            newAssetProperty["assetName"] = string.Empty;

            list.Add(newAssetProperty);

            return newAssetProperty;
        }

        public static JObject AddFieldToCollection(JArray list) {
            JObject newFieldToken = new JObject();
            newFieldToken["value"] = string.Empty;
            newFieldToken["location"] = 0;

            list.Add(newFieldToken);

            return newFieldToken;
        }

        public static JObject AddFieldNoLocationToCollection(JArray list) {
            JObject newFieldToken = new JObject();
            newFieldToken["value"] = string.Empty;

            list.Add(newFieldToken);

            return newFieldToken;
        }

        /// <summary>
        /// addTo must wrap a JArray: for any other token the as-cast yields null and the Add call
        /// throws. The template's numeric guid of -1 is replaced here by a GUID string.
        /// </summary>
        public static JToken CreateTokenItem(string Category, Query addTo) {
            JToken newToken = JToken.Parse(CreateToken());

            newToken["guid"] = System.Guid.NewGuid().ToString();
            newToken["name"] = "New KDD Item";
            newToken["category"] = Category;

            ValidatePropertyObjects(newToken as JObject);

            (addTo.Token as JArray).Add(newToken);

            return newToken;
        }

        /// <summary>
        /// Uses single-quoted JSON, which Json.NET's parser accepts; each parse of it yields a new,
        /// independent tree.
        /// </summary>
        public static string CreateToken() {
            return @"{
            'guid': -1,
            'category': '',
            'set': 'None',
            'icon': { 
                'path':'none',
                'absolutePath' :'none',
                'uguid' : 'none'
            },
            'name': 'New Item'
          }";
        }
    }
}
