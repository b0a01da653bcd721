// Stand-in for the AdMob script of the Google Mobile Ads plugin. There is no ad service here: an
// interstitial is only printed as asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial()
    {
        print("AdMob interstitial asked for");
    }
}
