/*
 * Declares an empty interface for atlas information that has no members.
 */
namespace WelbeVel.Data.Images
{
    public interface IAtlasInfo
    {
    }
}
