namespace WelbeVel.Data.Images
{
    public class AtlasInfoFactory : IAtlasInfoFactory
    {
        #region Methods

        public IAtlasInfo GetAtlasInfo()
        {
            IAtlasInfo element = null;
            return element;
        }

        #endregion Methods
    }
}
