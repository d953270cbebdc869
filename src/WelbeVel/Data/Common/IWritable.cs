namespace WelbeVel.Data.Common
{
    /// <summary>
    /// Writes an object to the file at filePath, replacing it unless append is set.
    /// </summary>
    public interface IWritable
    {
        void Write<T>(string filePath, T objectToWrite, bool append = false) where T : new();
    }
}
