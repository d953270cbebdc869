/*
 * Declares an empty interface for sprite information that has no members.
 */
namespace WelbeVel.Data.Images
{
    public interface ISpriteInfo
    {
    }
}
