/*
 * Writes objects as JSON text through Unity's JsonUtility to a caller-given path and reads them
 * back. It sits behind the same interfaces as BinaryWrapper and NullWrapper. Each read loads the
 * whole file into a string before parsing it.
 */
using System;
using System.IO;
using UnityEngine;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.JSON
{
    public class JSONWrapper : IReadable, IWrapper, IWritable
    {
        public JSONWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            string json = JsonUtility.ToJson(objectToWrite);
            // With append, new JSON is added after the existing text. A file written twice then
            // holds two objects back to back, e.g. {"a":1}{"a":2}.
            FileMode mode = append == true ? FileMode.Append : FileMode.Create;
            using (FileStream fs = new FileStream(filePath, mode))
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(json);
            }
        }

        public T Read<T>(string filePath) where T : new()
        {
            string json = string.Empty;
            // FileMode.Open throws FileNotFoundException when the file is missing; there is no
            // default result.
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            using (StreamReader reader = new StreamReader(fs))
            {
                json = reader.ReadToEnd();
            }

            return JsonUtility.FromJson<T>(json);
        }

        public object Read(string filePath, System.Type type)
        {
            string json = string.Empty;
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            using (StreamReader reader = new StreamReader(fs))
            {
                json = reader.ReadToEnd();
            }

            return JsonUtility.FromJson(json, type);
        }
    }
}
