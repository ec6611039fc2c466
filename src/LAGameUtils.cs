using UnityEngine;

/// <summary>
/// Opens the store links; the scene fills in the game's store page and the page of the maker's apps.
/// </summary>
public class LAGameUtils : MonoBehaviour {

	public static LAGameUtils instance;
	public string rateUsURL, moreAppsURL;

	void Awake(){
		instance = this;
	}

	public void rateUsLink(){
		Application.OpenURL(rateUsURL);
	}

	public void moreAppsLink(){
		Application.OpenURL(moreAppsURL);
	}
}
