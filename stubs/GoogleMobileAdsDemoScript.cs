// Stand-in for the Google Mobile Ads demo script: no ad network can be reached here, so no ad is
// shown and no reward is ever granted.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript Instance;
    // Only an ad network calls this, when a rewarded video has been watched to the end.
    public System.Action rewardEvent;

    void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("Interstitial requested: no ad network is reachable, so none is shown.");
    }
}
