/*
 * Exposes two button handlers, each showing an interstitial through a different ad call.
 */
using UnityEngine;

public class ShowCustomAd : MonoBehaviour {

	public void ShowUnityAd(){
		MidatixMonetization.instance.ShowUnityInterstitial ();
	}
	public void ShowAdmobAd(){
		MidatixMonetization.instance.showInterstitialAd();
	}
}
