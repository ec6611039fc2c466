/*
 * Main menu controller. On Start it seeds touch sensitivity defaults and copies saved volumes and
 * mute flags from PlayerPrefs into the sliders and audio sources. It also hides the remove-ads
 * button once that flag is set and shows panel 0. UI buttons route through BtnEvents by string
 * name, which switches panels, toggles mute flags, changes the steering choice or leaves the menu.
 * Slider callbacks write back to PlayerPrefs at once. The Start flags record whether a value was
 * ever saved, so the 0.5 defaults apply only before the first change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	
	/// <summary>
	/// BtnEvents shows index 1 for Settings and 2 for Exit, and returns to 0 with No or Cross.
	/// </summary>
	public GameObject [] panels;
	/// <summary>
	/// The index matches the Steer value: 0 for buttons, 1 for steering, 2 for tilt. pressedSprites
	/// needs at least this many entries.
	/// </summary>
	public GameObject [] steeringControls;
	
	public AudioSource ad;
	public AudioClip ac;
	
	public Sprite [] pressedSprites;
	
	public GameObject btn;
	public Slider musics, sounds; //Music and sound slider
	
	public static float musicVolume, soundVolume;
	
	public Slider SliderX, SliderY;
	
	void Awake(){
	}

	
	public void RestorePurchases(){
		
	}
	
	
	
	void Start () {
		// An unset key reads as 0, so horizontal 3 and vertical 1 are seeded only on the first
		// launch.
		if (PlayerPrefs.GetInt ("StartSensitivity") == 0) {
			PlayerPrefs.SetInt ("StartSensitivity", 1);
			PlayerPrefs.SetFloat ("HorizontalTouch", 3f);
			PlayerPrefs.SetFloat ("VerticalTouch", 1f);
		}
		// This must run after the seeding above, or a fresh install would show both sensitivity
		// sliders at 0.
		setValuesInStart ();
		SoundVolumeSetting ();
		// For both SoundSystem and MusicSystem a stored 1 means muted; unset keys read 0, so audio
		// starts unmuted.
		ad.mute = PlayerPrefs.GetInt ("SoundSystem") == 1;
		Camera.main.GetComponent <AudioSource> ().mute = PlayerPrefs.GetInt ("MusicSystem") == 1;
		if (PlayerPrefs.GetInt ("RemoveAds")==1)
		btn.SetActive(false);
		
		// Until a slider is first moved, volume falls back to 0.5; after that, SoundVolumeSetting
		// has already applied the saved value.
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 0) {
			Camera.main.GetComponent <AudioSource> ().volume = 0.5f;
			musics.value = 0.5f;
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 0) {
			AudioListener.volume = 0.5f;
			sounds.value = 0.5f;
		}
		
		activatingPanels(0);
		
		MidatixMonetization.instance.showBannerAd();
		MidatixMonetization.instance.LoadInterstitial();
		
		
		
	}
	
	void setValuesInStart(){
			SliderX.value = PlayerPrefs.GetFloat("HorizontalTouch");
			SliderY.value = PlayerPrefs.GetFloat("VerticalTouch");
	}
	public void OnVerticalSliderValueChanged(){
		PlayerPrefs.SetFloat("VerticalTouch", SliderY.value);
	}
	public void OnHorizontalSliderValueChanged(){
		PlayerPrefs.SetFloat("HorizontalTouch", SliderX.value);
	}
	
	/// <summary>
	/// Shows only panels[val]; an index outside the array hides every panel.
	/// </summary>
	void activatingPanels(int val){
		for(int i = 0;i< panels.Length;i++){
			if(i == val){
				panels[i].SetActive(true);
			}else{
				panels[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Setting the flag makes later Start calls use the saved volume instead of the 0.5 default.
	/// </summary>
	public void onMusicVolumeChange () {
		PlayerPrefs.SetInt ("StartMusicVolume", 1);
		Camera.main.GetComponent <AudioSource> ().volume = musics.value;
		
		PlayerPrefs.SetFloat ("MusicVolume",musics.value);
	}
	
	public void onSoundVolumeChange () {
		PlayerPrefs.SetInt ("StartSoundVolume", 1);
		AudioListener.volume = sounds.value;
		
		PlayerPrefs.SetFloat ("SoundVolume",sounds.value);
	}
	
	void SoundVolumeSetting(){
		if (PlayerPrefs.GetInt ("StartMusicVolume") == 1) {
			Camera.main.GetComponent <AudioSource> ().volume = PlayerPrefs.GetFloat ("MusicVolume");
			musics.value = PlayerPrefs.GetFloat ("MusicVolume");
		}
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			AudioListener.volume = PlayerPrefs.GetFloat ("SoundVolume");
			sounds.value = PlayerPrefs.GetFloat ("SoundVolume");
		}
	}
	
	/// <summary>
	/// Checked every frame, so the remove-ads button disappears as soon as the flag is set, even
	/// mid-session.
	/// </summary>
	void Update () {
		if (PlayerPrefs.GetInt ("RemoveAds")==1)
		if (btn.activeSelf) {
			btn.SetActive(false);
		}
	}


	/// <summary>
	/// The click plays first for every name; an unrecognized name does nothing else.
	/// </summary>
	public void BtnEvents (string name)
	{
		ad.PlayOneShot (ac);
		if (name == "Play") {
			SceneManager.LoadScene ("ModeSelection");
			

		} else if (name == "RateUs") {
			LAGameUtils.instance.rateUsLink();
		
		} else if (name == "MoreApp") {
			LAGameUtils.instance.moreAppsLink();
		
		} else if (name == "Game1"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");

		}
		
		else if (name == "Game2"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");

		}
		
		else if (name == "Game3"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");

		}else if (name == "Settings") {
			// Reapplies the saved steering choice so the highlighted sprite matches it when
			// settings open.
			SteerControlsSet(PlayerPrefs.GetInt ("Steer"));
			activatingPanels(1);
			

		} else if (name == "Exit") {
			activatingPanels(2);
			MidatixMonetization.instance.ShowUnityInterstitial ();
		
		} else if (name == "Yes") {
			Application.Quit();
		
		} else if (name == "No") {
			activatingPanels(0);
			MidatixMonetization.instance.showInterstitialAd();
		
		} else if (name == "Cross") {
			activatingPanels(0);
		
		} else if (name == "Tilt") {
			SteerControlsSet(2);
		
		} else if (name == "Steering") {
			SteerControlsSet(1);
		
		} else if (name == "Buttons") {
			SteerControlsSet(0);
		}else if (name == "Sounds") {
			// SoundSystem 1 means muted. Start reapplies the saved mute.
			if (PlayerPrefs.GetInt ("SoundSystem") == 0) {
				PlayerPrefs.SetInt ("SoundSystem", 1);
				ad.mute = true;
			} else if (PlayerPrefs.GetInt ("SoundSystem") == 1) {
				PlayerPrefs.SetInt ("SoundSystem", 0);
				ad.mute = false;
			}
		} else if (name == "Music") {
			// This is the same toggle as Sounds, but for the main camera's music source; a stored
			// value other than 0 or 1 is left unchanged.
			if (PlayerPrefs.GetInt ("MusicSystem") == 0) {
				PlayerPrefs.SetInt ("MusicSystem", 1);
				Camera.main.GetComponent <AudioSource> ().mute = true;
			} else if (PlayerPrefs.GetInt ("MusicSystem") == 1) {
				PlayerPrefs.SetInt ("MusicSystem", 0);
				Camera.main.GetComponent <AudioSource> ().mute = false;
			}
		}
	}
	
	/// <summary>
	/// Saves the choice, then gives the selected button its pressed sprite and every other button
	/// the disabled sprite from its Button sprite state.
	/// </summary>
	public void SteerControlsSet (int val) {
		PlayerPrefs.SetInt ("Steer", val);
		for (int i = 0; i < steeringControls.Length; i++) {
			if (i == PlayerPrefs.GetInt ("Steer")) {
				steeringControls [i].GetComponent <Image> ().sprite = pressedSprites [i];
			} else {
				steeringControls [i].GetComponent <Image> ().sprite = steeringControls [i].GetComponent <Button> ().spriteState.disabledSprite;
			}
		}
	}
}
