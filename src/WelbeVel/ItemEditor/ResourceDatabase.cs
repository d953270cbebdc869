/*
 * Static holder that loads two JSON text assets from Resources, the player profile and the item
 * database, and hands out Query objects over parts of them. Init runs once, guarded by
 * isInitialized, and the query and lookup methods call it on demand. Unload releases both assets
 * and clears the flag, so the next query reloads them from Resources and any profile changes held
 * in memory are discarded. Player save data moves in and out as UTF-8 JSON bytes.
 */
using System.Text;

using Newtonsoft.Json.Linq;

using UnityEngine;

namespace WelbeVel.ItemEditor
{
    public class ResourceDatabase
    {
        public static string DefaultItemPath = "items";
        public static string DefaultConfigPath = "config";
        public static string PlayerProfilePage = "playerProfile";
        public static string DatabasePage = "db";

        private static JObject playerprofile;
        private static JObject database;
        private static JToken currentItem;

        public static JObject DataBase { get { return database; } }

        private static bool isInitialized;

        private static TextAsset playerprofilePage;
        private static TextAsset databasepage;

        public static void Init()
        {
            if (isInitialized)
                return;

            // If the resource is missing, the cast yields null and reading .text throws, leaving
            // isInitialized false so a later call tries again.
            playerprofilePage = (TextAsset)Resources.Load(PlayerProfilePage);
            playerprofile = JObject.Parse(playerprofilePage.text);

            databasepage = (TextAsset)Resources.Load(DatabasePage);
            database = JObject.Parse(databasepage.text);

            isInitialized = true;
        }

        public static void Unload()
        {
            Resources.UnloadAsset(playerprofilePage);
            Resources.UnloadAsset(databasepage);
            playerprofilePage = null;
            databasepage = null;
            database = null;
            playerprofile = null;
            isInitialized = false;
        }

        public static byte[] GetPlayerSaveData()
        {

            // Returns the current playerprofile, so changes from SetPlayerSaveData or SetScrap are
            // included. Init must already have run, since this does not call it.
            return Encoding.UTF8.GetBytes(playerprofile.ToString());
        }

        public static void SetPlayerSaveData(byte[] saveData)
        {
            string sData = Encoding.UTF8.GetString(saveData);

            // Replaces the whole profile. If JObject.Parse throws on invalid JSON, the assignment
            // never happens and the previous profile stays in place.
            playerprofile = JObject.Parse(sData);
        }

        public static Query CreateQuery()
        {
            if (!isInitialized)
                Init();

            return new Query(database[DefaultItemPath]);
        }

        public static Query CreateConfigQuery()
        {
            if (!isInitialized)
                Init();

            return new Query(database[DefaultConfigPath]);
        }

        public static Query CreatePlayerQuery()
        {
            if (!isInitialized)
                Init();

            // The profile JSON nests its data under a key equal to PlayerProfilePage,
            // "playerProfile".
            return new Query(playerprofile[PlayerProfilePage]);
        }

        public static Query CreateCustomQuery(string path)
        {
            if (!isInitialized)
                Init();

            return new Query(database[path]);
        }

        public static JEnumerable<JToken> GetAllItems()
        {
            if (!isInitialized)
                Init();

            return database[DefaultItemPath].Children();
        }

        /// <summary>
        /// A null token or an absent property gives default(T), for example 0 for int or null for
        /// string; otherwise Value&lt;T&gt; converts the value and throws if it cannot.
        /// </summary>
        public static T GetItemValue<T>(JToken token, string property)
        {
            if (!isInitialized)
                Init();

            if (token == null)
                return default(T);

            if (token[property] == null)
                return default(T);

            return token.Value<T>(property);
        }
    }
}
