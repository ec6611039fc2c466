/*
 * Requests a rewarded video on enable; WatchVideo shows one through the mediation call.
 */
using UnityEngine;

public class WatchRewardVideo : MonoBehaviour {

	private void OnEnable(){
			MidatixMonetization.instance.LoadRewardedVideoAD ();
	}

	public void WatchVideo (){
		MidatixMonetization.instance.ShowRewardedVideoMediation ();
	}
}
