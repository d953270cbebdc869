using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes one object as JSON in a file.
/// </summary>
public static class DataHandler
{
    public static T Read<T>(string path)
    {
        return JsonUtility.FromJson<T>(File.ReadAllText(path));
    }

    public static void Write<T>(T data, string path)
    {
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }
}
