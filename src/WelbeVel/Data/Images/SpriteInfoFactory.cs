namespace WelbeVel.Data.Images
{
    public class SpriteInfoFactory : ISpriteInfoFactory
    {
        #region Methods

        public ISpriteInfo GetSpriteInfo()
        {
            ISpriteInfo element = null;
            return element;
        }

        #endregion Methods
    }
}
