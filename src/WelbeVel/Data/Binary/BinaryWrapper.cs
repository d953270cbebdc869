/*
 * Reads and writes objects as BinaryFormatter data at a caller-given path, behind the same
 * IReadable, IWritable and IWrapper interfaces as JSONWrapper and NullWrapper. Each call sets the
 * MONO_REFLECTION_SERIALIZER environment variable before formatting, and both reads deserialize
 * through VersionDeserializationBinder.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using WelbeVel.Data.Common;

namespace WelbeVel.Data.Binary
{
    public class BinaryWrapper : IReadable, IWrapper, IWritable
    {
        public BinaryWrapper()
        {
        }

        public void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            // Append adds a new serialized object after what the file already holds, while Create
            // truncates it first.
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                SetEnvironmentVariables();
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public T Read<T>(string filePath) where T : new()
        {
            SetEnvironmentVariables();
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new VersionDeserializationBinder();
                // The cast throws InvalidCastException when the stored object is not a T.
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

        public object Read(string filePath, System.Type type)
        {
            SetEnvironmentVariables();
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new VersionDeserializationBinder();
                return binaryFormatter.Deserialize(stream);
            }
        }

        private void SetEnvironmentVariables()
        {
            // This is a process-wide setting; it is applied again on every read and write.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        }
    }

}
