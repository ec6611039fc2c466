/*
 * Environment picker screen. It stores the chosen scene name in a static field that the loading
 * screen reads, plays a click, then loads the Loading scene. Back returns to mode selection.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class EnvironmentSelection : MonoBehaviour {

	public static string env;


	public AudioSource ad;
	public AudioClip ac; 
	void Start () {
		MidatixMonetization.instance.showInterstitialAd();
		SetSounds();
	}

	/// <summary>
	/// Awake runs before Start, so the interstitial load is requested before Start asks to show it.
	/// </summary>
	void Awake(){
		MidatixMonetization.instance.LoadInterstitial();
	}

	void SetSounds(){
		// Before any volume is saved, the main menu's default 0.5 is used.
		AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
	}

	/// <summary>
	/// Values other than 0 to 3 leave env unchanged, so the previous choice, or null before any
	/// choice, is loaded.
	/// </summary>
	public void SelectEnvironment (int envSelected) {
		if (envSelected == 0) {
			Debug.Log ("Load First Env");
			env = "ZombieTown";
		
		} else if (envSelected == 1) {
			Debug.Log ("Load Second Env");
			env = "Winterland";
		
		} else  if (envSelected == 2) {
			Debug.Log ("Load Third Env");
			env = "InfectedCity";
		
		} else  if (envSelected == 3) {
			Debug.Log ("Load Fourth Env");
			env = "Graveyard";
		
		}
		ad.PlayOneShot (ac);
		SceneManager.LoadScene ("Loading");
	}

	public void Back(){
		ad.PlayOneShot (ac);
		SceneManager.LoadScene ("ModeSelection");
	}


	void Update () {
	
	}
}
