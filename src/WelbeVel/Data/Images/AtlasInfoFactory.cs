/*
 * Implements IAtlasInfoFactory; GetAtlasInfo returns null on every call.
 */
namespace WelbeVel.Data.Images
{
    public class AtlasInfoFactory : IAtlasInfoFactory
    {
        #region Methods

        public IAtlasInfo GetAtlasInfo()
        {
            return null;
        }

        #endregion Methods
    }
}
