/*
 * Declares a factory whose single method returns an ISpriteLocation.
 */
namespace WelbeVel.Data.Images
{
    public interface IImageIDFactory
    {
        ISpriteLocation GetSpriteLocation();
    }
}
