namespace WelbeVel.Data.Common
{
    /// <summary>
    /// Reads an object back from the file at filePath.
    /// </summary>
    public interface IReadable
    {
        T Read<T>(string filePath) where T : new();

        object Read(string filePath, System.Type type);
    }
}
