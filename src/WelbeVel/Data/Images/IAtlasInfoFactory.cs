/*
 * Declares a factory whose single method returns an IAtlasInfo.
 */
namespace WelbeVel.Data.Images
{
    public interface IAtlasInfoFactory
    {
        IAtlasInfo GetAtlasInfo();
    }
}
