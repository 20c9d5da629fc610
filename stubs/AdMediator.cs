// Stand-in for the ad mediation SDK, an ad service that is not rebuilt here: no network, no
// ads; each call only writes one line saying what was asked.
using UnityEngine;

public static class AdMediator
{
    public static void initAdNetworksWithKey(int key, bool flag)
    {
        Debug.Log("Ad networks initialized with key " + key);
    }

    public static void showInterstitial()
    {
        Debug.Log("Interstitial shown");
    }
}
