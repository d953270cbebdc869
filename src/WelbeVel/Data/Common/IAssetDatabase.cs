namespace WelbeVel.Data.Common
{
    /// <summary>
    /// The editor's asset database as the data code sees it: write pending assets, then reimport.
    /// </summary>
    public interface IAssetDatabase
    {
        void SaveAssets();

        void Refresh();
    }
}
