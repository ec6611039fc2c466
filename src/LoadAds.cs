/*
 * Requests both an interstitial and a rewarded video on Awake.
 */
using UnityEngine;

public class LoadAds : MonoBehaviour {

	void Awake(){
		MidatixMonetization.instance.LoadInterstitial();
		MidatixMonetization.instance.LoadRewardedVideoAD();
	}
}
