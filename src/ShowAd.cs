/*
 * Shows an interstitial ad each time this object is enabled.
 */
using UnityEngine;

public class ShowAd : MonoBehaviour
{
    private void OnEnable()
    {
        MidatixMonetization.instance.showInterstitialAd();
    }

    void Update()
    {

    }
}
