/*
 * Mode menu: mode 0 always opens enemy selection, and any other mode opens environment selection
 * only once "UnlockedMode" is nonzero in PlayerPrefs. The LockedItems overlays follow that flag,
 * and GiveReward sets it for good. selectedMode is static so later scenes can read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour {
	public Text BestScoreText;
	public GameObject[] LockedItems;
	public static int selectedMode=0;
	public AudioSource ad;
	public AudioClip ac;
	void Start () {
		ShowBestScore ();
		SetSounds ();
		CheckUnlockMode ();
	}
	void SetSounds(){
		AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
	}
	void ShowBestScore() {
		BestScoreText.text = PlayerPrefs.GetInt ("BestScore").ToString ();
	}
	public void CheckUnlockMode(){
		if (PlayerPrefs.GetInt ("UnlockedMode") == 0) {
			for (int i = 0; i < LockedItems.Length; i++) {
				LockedItems [i].SetActive (true);
			}
		}else{
			for (int i = 0; i < LockedItems.Length; i++) {
				LockedItems [i].SetActive (false);
			}
		}
	}
	public void GiveReward(){
		PlayerPrefs.SetInt ("UnlockedMode", 1);
		CheckUnlockMode ();
	}
	public void SelectMode(int mode){
		selectedMode = mode;
		if (mode == 0) {
			SceneManager.LoadScene ("EnemySelection");
		} else {
			// When the mode is still locked, selectedMode is set but no scene loads, and only the
			// click plays.
			if (PlayerPrefs.GetInt ("UnlockedMode") != 0) {
				SceneManager.LoadScene ("EnvironmentSelection");
			}
		}
		ad.PlayOneShot (ac);
	}
	
	public void Back(){
		ad.PlayOneShot (ac);
		SceneManager.LoadScene ("MainMenu");
	}
	
	void Update () {
		
	}

}
