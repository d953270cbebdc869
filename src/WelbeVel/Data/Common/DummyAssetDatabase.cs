/*
 * An IAssetDatabase whose SaveAssets and Refresh do nothing, so calls through the interface have
 * no effect.
 */
namespace WelbeVel.Data.Common
{
    public class DummyAssetDatabase : IAssetDatabase
    {
        #region Class-Lifecycle

        public DummyAssetDatabase()
        {
        }

        #endregion
        #region Methods

        public void SaveAssets()
        {
        }

        public void Refresh()
        {
        }

        #endregion
    }
}
