/*
 * Button handler that shows the Unity rewarded video; enabling does nothing.
 */
using UnityEngine;

public class WatchModeRewardVideo : MonoBehaviour {

	void OnEnable(){
		
	}


	public void WatchVideo (){
		MidatixMonetization.instance.ShowUnityRewardedVideo ();
	}
}
