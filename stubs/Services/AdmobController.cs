// Stand-in for the ad network's interstitial controller: prints instead of showing an ad.
using UnityEngine;

public class AdmobController
{
    public static AdmobController instance = new AdmobController();

    /// <summary>How many interstitials were asked for.</summary>
    public int shown;

    public void ShowInterstitial()
    {
        shown++;
        Debug.Log("[ads] interstitial");
    }
}
