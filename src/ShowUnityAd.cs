/*
 * Shows the Unity interstitial each time this object becomes enabled.
 */
using UnityEngine;

public class ShowUnityAd : MonoBehaviour {

	private void OnEnable(){
		MidatixMonetization.instance.ShowUnityInterstitial ();
	}
}
