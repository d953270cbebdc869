// Writes and reads binary files through the game's BinaryWrapper and ItemEditorDataReader, as a
// program of its own outside the test project, and prints what it read back.
using System;
using System.IO;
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
        File.Delete(path);
        Console.WriteLine(read.TotalStars + " " + untyped.MissionProgressDatas[0].ID);

        ItemEditorDataReader.SaveObject(new PlayerProgressData { TotalStars = 9 }, "binaryFiles");
        Console.WriteLine(ItemEditorDataReader.LoadObject<PlayerProgressData>("binaryFiles").TotalStars);
        ItemEditorDataReader.DeleteData("binaryFiles");
        Console.WriteLine(ItemEditorDataReader.LoadObject<PlayerProgressData>("binaryFiles") == null);
    }
}
