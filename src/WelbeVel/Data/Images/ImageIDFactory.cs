/*
 * Each call builds a new SpriteLocation set to the same fixed atlas and sprite names. Callers
 * therefore get separate objects that hold identical values.
 */
namespace WelbeVel.Data.Images
{
    public class ImageIDFactory : IImageIDFactory
    {
        #region Methods

        public ISpriteLocation GetSpriteLocation()
        {
            ISpriteLocation retVal = new SpriteLocation();

            retVal.SetAtlasName("DEFAULT_ATLAS_NAME");
            retVal.SetSpriteName("DEFAULT_SPRITE_NAME");

            return retVal;
        }

        #endregion Methods
    }
}
