// Stand-in for the game's ad layer over Unity Ads, AdMob, Heyzap and StartApp, an ad service: each
// call writes one line naming the ad it stands for, and shows none.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowStartApp() => Console.WriteLine("Ad: StartApp (none shown)");
    public void ShowInterstitial() => Console.WriteLine("Ad: interstitial (none shown)");
    public void ShowUnityAddAndAdmob() => Console.WriteLine("Ad: Unity Ads and AdMob (none shown)");
    public void ShowUnityAddAndHeyzapp() => Console.WriteLine("Ad: Unity Ads and Heyzap (none shown)");
    public void ShowHeyzappadd() => Console.WriteLine("Ad: Heyzap (none shown)");
}
