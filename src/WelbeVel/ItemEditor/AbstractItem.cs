using System;

namespace WelbeVel.ItemEditor {
    /// <summary>
    /// Shape of one item record in the editor; every property is settable and none has a default,
    /// so an unset reference property stays null.
    /// </summary>
    public class GameItem {
        public GameItem() { }

        public string Name { get; set; }

        public string Guid { get; set; }

        public string Category { get; set; }

        public string Set { get; set; }

        /// <summary>
        /// This is the asset path of the image for the item.
        /// </summary>
        public AssetData Icon { get; set; }

        /// <summary>
        /// This is the list of properties that are defined for the item.
        /// </summary>
        public PropertiesData Properties { get; set; }
    }

    /// <summary>
    /// Groups an item's properties by value type; each array is null until assigned, so readers
    /// must check before iterating.
    /// </summary>
    public class PropertiesData {
        public PropertiesData() { }

        /// <summary>
        /// A property for storing type information about the item.
        /// </summary>
        public TypeData[] Types { get; set; }

        /// <summary>
        /// A property array for storing string type properties (like description, etc).
        /// </summary>
        public FieldData<string>[] Strings { get; set; }

        /// <summary>
        /// A property array for storing number type properties (like light, health).
        /// </summary>
        public FieldData<float>[] Numbers { get; set; }

        public AssetData[] Textures { get; set; }

        public AssetData[] Meshes { get; set; }

        public AssetData[] Audio { get; set; }

        /// <summary>
        /// A named group of string fields, as opposed to the single fields in Strings.
        /// </summary>
        public FieldCollection<string>[] StringsCollection { get; set; }

        public FieldCollection<float>[] NumbersCollection { get; set; }

        /// <summary>
        /// Named groups of assets, for example several textures under one name.
        /// </summary>
        public AssetCollection[] TextureCollection { get; set; }

        public AssetCollection[] MeshCollection { get; set; }

        public AssetCollection[] AudioCollection { get; set; }

    }

    /// <summary>
    /// One named, typed value; Location records where the value lives.
    /// </summary>
    public class FieldData<T> {
        public FieldData(){}

        public string Name { get; set; }

        public T Value { get; set; }

        public DataLocation Location { get; set; }

    }

    public class TypeData {
        public TypeData() { }

        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class AssetData {
        public AssetData(){}

        public string Name { get; set; }

        public string Path { get; set; }

    }

    /// <summary>
    /// A named list of typed fields, so one name can carry several values.
    /// </summary>
    public class FieldCollection<T>{
        public FieldCollection() { }

        public string Name { get; set; }

        public FieldData<T>[] Items { get; set; }
    }
    public class AssetCollection{
        public AssetCollection() { }

        public string Name { get; set; }

        public AssetData[] Items { get; set; }
    }
}
