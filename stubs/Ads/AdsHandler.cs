// Stand-in for the ads plug-in's AdsHandler, a service in front of the ad networks: it keeps
// NoAds and the policy (GGInt) that its server would set, and never has an ad to show, so every
// load ends in handleFailed on the next frame. It counts the interstitials asked for.
using System;
using Stubs;
using UnityEngine;

public class AdsHandler
{
    /// <summary>The interstitial policy ("1" to "4") from the ads server; none is set here.</summary>
    public static string GGInt;

    public Action onContinue;
    public Action handleFailed;

    public static AdsHandler Instance { get; private set; } = new AdsHandler();

    public bool NoAds { get; set; }

    /// <summary>How many interstitials the game asked for (the stand-in's own record).</summary>
    public int InterstitialRequests { get; private set; }

    /// <summary>Asks the first network for an ad; none comes, and handleFailed hears it.</summary>
    public AdType LoadAd()
    {
        Host.AddTimer(Time.time, () =>
        {
            if (handleFailed != null) handleFailed();
        });
        return AdType.AdMob;
    }

    public void AllGGTimeChaPin()
    {
        InterstitialRequests++;
    }

    internal static void Reset()
    {
        Instance = new AdsHandler();
        GGInt = null;
        vg_interstitial.GBundleId = "";
    }
}
