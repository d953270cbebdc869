// Stand-in for the ads plug-in's AdType: the ad networks that its mediation can pick.
public enum AdType
{
    AdMob,
    UnityAds,
    InHouse,
    FaceBook,
    PageAd,
    Pelrilia,
}
