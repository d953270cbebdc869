/*
 * Holds an item's values in typed form, one string-keyed dictionary per property category, named
 * like the arrays Item.ValidatePropertyObjects creates; single values come first and collections
 * after.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.ItemEditor {
    public class ItemData {
        public string Name;
        public string IconPath;
        public string Guid;
        /// <summary>
        /// Every dictionary is created with the instance, so a new ItemData never has a null map
        /// and callers can add entries directly.
        /// </summary>
        public Dictionary<string, FieldData<string>> Strings = new Dictionary<string, FieldData<string>>();
        public Dictionary<string, FieldData<float>> Numbers = new Dictionary<string, FieldData<float>>();
        public Dictionary<string, TypeData> Types = new Dictionary<string, TypeData>();
        public Dictionary<string, AssetData> Textures = new Dictionary<string, AssetData>();
        public Dictionary<string, AssetData> Materials = new Dictionary<string, AssetData>();
        public Dictionary<string, AssetData> Meshes = new Dictionary<string, AssetData>();
        public Dictionary<string, AssetData> Audio = new Dictionary<string, AssetData>();
        //COLLECTIONS
        public Dictionary<string, AssetCollection> TexturesCollection = new Dictionary<string, AssetCollection>();
        /// <summary>
        /// Collection maps hold AssetCollection or FieldCollection values rather than single
        /// AssetData or FieldData entries.
        /// </summary>
        public Dictionary<string, AssetCollection> MaterialsCollection = new Dictionary<string, AssetCollection>();
        public Dictionary<string, AssetCollection> MeshesCollection = new Dictionary<string, AssetCollection>();
        public Dictionary<string, AssetCollection> AudioCollection = new Dictionary<string, AssetCollection>();
        public Dictionary<string, FieldCollection<string>> StringsCollection = new Dictionary<string, FieldCollection<string>>();
        public Dictionary<string, FieldCollection<float>> NumbersCollection = new Dictionary<string, FieldCollection<float>>();
    }
}
