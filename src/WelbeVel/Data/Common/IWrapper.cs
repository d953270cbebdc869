namespace WelbeVel.Data.Common
{
    /// <summary>
    /// Marks a file format wrapper; each one also reads and writes.
    /// </summary>
    public interface IWrapper
    {
    }
}
