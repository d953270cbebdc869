// Stand-in for the house-ads plug-in's vg_interstitial: the bundle id that it reports to the
// house-ads server.
public class vg_interstitial
{
    public static string GBundleId = "";
}
