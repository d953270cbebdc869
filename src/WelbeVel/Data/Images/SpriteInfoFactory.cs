/*
 * Implements ISpriteInfoFactory; GetSpriteInfo returns null on every call.
 */
namespace WelbeVel.Data.Images
{
    public class SpriteInfoFactory : ISpriteInfoFactory
    {
        #region Methods

        public ISpriteInfo GetSpriteInfo()
        {
            return null;
        }

        #endregion Methods
    }
}
