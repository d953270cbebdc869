/*
 * Saves and loads objects as BinaryFormatter data in files named "<name>.dat" in Unity's
 * persistent data folder, reads and writes plain text files at a caller-given folder, and deletes
 * files from the persistent folder. SaveObject and LoadObject build the same path from the name,
 * so a name saved with one is found by the other. LoadObject reads through
 * VersionDeserializationBinder.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using WelbeVel.Data.Common;

public class ItemEditorDataReader
{
    public ItemEditorDataReader()
    {
    }

    /// <summary>
    /// File.Create overwrites any existing file of the same name, so each save replaces the
    /// previous one whole.
    /// </summary>
    public static void SaveObject(object obj, string fileName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        //Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
        using (FileStream stream = File.Create(Application.persistentDataPath + "/" + fileName + ".dat")) //you can call it anything you want
        {
            bf.Serialize(stream, obj);
        }
    }

    /// <summary>
    /// The path is joined with "/" and the extension with "."; e.g. name "items", path "C:/x",
    /// extention "json" gives "C:/x/items.json". WriteAllText overwrites an existing file.
    /// </summary>
    public static void StringToFile(string text, string name, string path, string extention)
    {
        File.WriteAllText(path + @"/" + name + "." + extention, text);
    }

    public static string FileToString(string name, string path, string extention)
    {
        return File.ReadAllText(path + @"/" + name + "." + extention);
    }

    /// <summary>
    /// Returns default(T) when no file exists. A deserialization error or a failed cast is thrown
    /// to the caller.
    /// </summary>
    public static T LoadObject<T>(string fileName)
    {
        T loadedObject = default(T);

        if (File.Exists(Application.persistentDataPath + "/" + fileName + ".dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new VersionDeserializationBinder();
            using (FileStream stream = File.Open(Application.persistentDataPath + "/" + fileName + ".dat", FileMode.Open))
            {
                loadedObject = (T)bf.Deserialize(stream);
            }
        }

        if (loadedObject == null)
        {
            return default(T);
        }
        return loadedObject;
    }

    public static void DeleteData(string file)
    {
        DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath); //datapath
        FileInfo[] files = info.GetFiles();
        foreach (FileInfo fileInfo in files)
        {
            // The exact file name must match, so "save1" deletes only "save1.dat" and not
            // "save10.dat".
            if (fileInfo.Name == file + ".dat")
            {
                fileInfo.Delete();
            }
        }
    }

    /// <summary>
    /// GetFiles lists only the top level, so every file there is deleted but subfolders and their
    /// contents are kept.
    /// </summary>
    public static void DeleteAllFiles()
    {
        DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath); //datapath
        FileInfo[] files = info.GetFiles();
        foreach (FileInfo fileInfo in files)
        {
            fileInfo.Delete();
        }
    }
}
