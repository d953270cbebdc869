// Writes and reads binary files through the game's BinaryWrapper and ItemEditorDataReader, as a
// program of its own outside the test project, and prints what it read back and whether a file of
// another type was refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using WelbeVel.Data.Binary;

public static class Program
{
    public static void Main()
    {
        string path = Path.Combine(Application.persistentDataPath, "binaryFiles.bin");
        var wrapper = new BinaryWrapper();
        wrapper.Write(path, new PlayerProgressData { TotalStars = 4, MissionProgressDatas = new[] { new MissionProgressData { ID = "Parking" } } });
        var read = wrapper.Read<PlayerProgressData>(path);
        var untyped = (PlayerProgressData)wrapper.Read(path, typeof(PlayerProgressData));
        Console.WriteLine(read.TotalStars + " " + untyped.MissionProgressDatas[0].ID);
        // A file that holds a type the game does not save is refused by both readers.
        wrapper.Write(path, new List<string> { "Parking" });
        Console.WriteLine(Refused(() => wrapper.Read(path, typeof(PlayerProgressData))));
        File.Delete(path);
        ItemEditorDataReader.SaveObject(new List<string> { "Parking" }, "binaryFiles");
        Console.WriteLine(Refused(() => ItemEditorDataReader.LoadObject<object>("binaryFiles")));

        ItemEditorDataReader.SaveObject(new PlayerProgressData { TotalStars = 9 }, "binaryFiles");
        Console.WriteLine(ItemEditorDataReader.LoadObject<PlayerProgressData>("binaryFiles").TotalStars);
        ItemEditorDataReader.DeleteData("binaryFiles");
        Console.WriteLine(ItemEditorDataReader.LoadObject<PlayerProgressData>("binaryFiles") == null);
    }

    private static bool Refused(Func<object> read)
    {
        try
        {
            read();
            return false;
        }
        catch (SerializationException)
        {
            return true;
        }
    }
}
