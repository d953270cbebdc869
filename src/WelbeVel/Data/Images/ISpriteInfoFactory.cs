/*
 * Declares a factory whose single method returns an ISpriteInfo.
 */
namespace WelbeVel.Data.Images
{
    public interface ISpriteInfoFactory
    {
        ISpriteInfo GetSpriteInfo();
    }
}
