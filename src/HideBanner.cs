/*
 * Hides the banner ad as soon as this object awakens.
 */
using UnityEngine;

public class HideBanner : MonoBehaviour {

	void Awake(){
		MidatixMonetization.instance.HideBannerAd();
	}
	
}
