/*
 * Runs the in-level HUD and the end-of-level flow: the score, wave, remaining-enemy and health
 * displays, a panel switcher, pause and resume through Time.timeScale, and the complete and failed
 * screens. Progress is stored per enemy in PlayerPrefs: "Level"+enemy holds the highest unlocked
 * level index and "Stars"+enemy+level holds the best star count. Panel indices used here are 0 on
 * resume, 1 pause, 2 complete, 3 failed and 4 survival failed. GiveReward reloads the scene and
 * carries the kill count through RewardStatic.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{
	public GameObject[] panel, Stars, GamePlayStars;
	public Text CurrentScore, BestScore, RemainingEnemiesText, CurrentLiveScore, WaveCurrent, MidText;
	public GameObject RewardVideoPanel;
	public Slider HealthSlider;
	public AudioSource ad;
	public AudioSource levelCompleteSource, PanelSound, GamePlaySource;
	public AudioClip ac, LevelCompleteSound, LevelFailedSound;
	public Slider sounds;
	/// <summary>
	/// Built in Start from the static enemy index, so LevelComplete relies on Start having run.
	/// </summary>
	string	CurrentLevelPrefString;
	/// <summary>
	/// Starts at 0 on every scene load, including a reward reload.
	/// </summary>
	int killed;
	public int totalEnemies;
	void SoundVolumeSetting(){
		
		// "StartSoundVolume" is set only by SetSoundSliderFunction, so until the slider has been
		// moved once the volume falls back to 0.5.
		if (PlayerPrefs.GetInt ("StartSoundVolume") == 1) {
			AudioListener.volume = PlayerPrefs.GetFloat ("SoundVolume");
			sounds.value = PlayerPrefs.GetFloat ("SoundVolume");
		} else {
			AudioListener.volume = 0.5f;
			sounds.value = 0.5f;
		}

	}

	void Awake(){
	}

	public void GamePlaySound(bool val){
		GamePlaySource.mute = !val;
	}
	public void PlayPanelSound(bool val){
		PanelSound.mute = !val;
	}
	public void PlayLevelCompleteSound(){
		levelCompleteSource.clip = LevelCompleteSound;
		levelCompleteSource.Play ();
	}
	public void PlayLevelFailedSound(){
		levelCompleteSource.clip = LevelFailedSound;
		levelCompleteSource.Play ();
	}
	public void GiveReward(){
		// The flag is static and outlives the reload; GameOver in the next run reads it to skip
		// the reward offer and clear it, so a chain of retries gets one reward.
		RewardStatic.isRewarding=true;
		RewardStatic.EnemyKilled = killed;
		Application.LoadLevel (Application.loadedLevel);
		// GameOver leaves time at 0, and a scene load does not reset timeScale.
		Time.timeScale = 1;
	}

	void Start ()
	{
		CurrentLevelPrefString = "Level" + EnemySelection.selectedEnemy;
		CurrentLiveScore.text = "0";
		WaveCurrent.text = "Current Wave   1";
		Time.timeScale = 1;
		SoundVolumeSetting ();
		GamePlaySound (true);
	}

	void Update(){
	}
	public void SetSoundSliderFunction(){
		PlayerPrefs.SetInt ("StartSoundVolume", 1);
		AudioListener.volume = sounds.value;
		PlayerPrefs.SetFloat ("SoundVolume", sounds.value);
	}


	public void ActivatingPanel(int val){
		for (int i = 0; i < panel.Length; i++) {
			if (i == val) {
				panel [i].SetActive (true);
			} else {
				panel [i].SetActive (false);
			}
		}
	}
	public void SetHealthSlider(float val){

		HealthSlider.value = val;

	}

	public void ShowMiddleScreenMessage(string message,int time){
		// Each call starts its own coroutine on the shared MidText, so an earlier call can hide a
		// later message when its wait ends; the wait uses scaled time and stalls while timeScale
		// is 0.
		StartCoroutine (ShowMessageSomeTime(message,time));
	}
	IEnumerator ShowMessageSomeTime (string message,int time)
	{
		MidText.text = message;
		MidText.gameObject.SetActive (true);
		yield return new WaitForSeconds (time);
		MidText.gameObject.SetActive (false);


	}


	public void UpdateScore(int score){
		CurrentLiveScore.text = score.ToString ();

	}
	/// <summary>
	/// Names that match none of the cases still play the click.
	/// </summary>
	public void btnEvents(string name){
		if (name == "Next") {
			Time.timeScale = 1;

			// Once selectedLevel equals totalLevels there is no next level, so play returns to
			// enemy choice; otherwise the static index goes up and the same scene reloads with it.
			if (LevelSelection.selectedLevel == LevelSelection.totalLevels) {
				SceneManager.LoadScene ("EnemySelection");
			} else {
				LevelSelection.selectedLevel++;
				Application.LoadLevel (Application.loadedLevel);
			}
			
		} else if (name == "Restart") {
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
		} else if (name == "Home") {
			Time.timeScale = 1;
			SceneManager.LoadScene ("MainMenu");
		} else if (name == "Pause") {
			// A timeScale of 0 stops physics and scaled-time waits until Resume sets it back to 1.
			Time.timeScale = 0;
			ActivatingPanel (1);
			GamePlaySound (false);
			PlayPanelSound (true);
		} else if (name == "Resume") {
			Time.timeScale = 1;
			GamePlaySound (true);
			PlayPanelSound (false);
			ActivatingPanel (0);
		}
		ad.PlayOneShot (ac);
	}
	public void EnemyKilled(){
		killed++;
		CalculateRemainingEnemies ();
	}

	public void CalculateRemainingEnemies(){
		// With totalEnemies 20 and 3 kills the text shows 17; nothing stops it going below zero.
		ShowRemainingEnemies (totalEnemies - killed);
	}

	public void UpdateWave(int wave){
		WaveCurrent.text = "Current Wave   " + wave;
	}

	public void ShowRemainingEnemies(int rem){
		RemainingEnemiesText.text = rem.ToString ();
	}

	public void LevelComplete(){
	// Slows play for the one-second Invoke, which runs on scaled time, so the panel appears after
	// about 3.3 real seconds.
	Time.timeScale = 0.3f;
		// Unlocks the next level only if this one is the highest reached; replaying an earlier
		// level unlocks nothing.
		if (LevelSelection.selectedLevel == PlayerPrefs.GetInt (CurrentLevelPrefString) && PlayerPrefs.GetInt (CurrentLevelPrefString) < LevelSelection.totalLevels) {
			// If the key holds 4 and level 4 was played, it becomes 5, never exceeding
			// totalLevels.
			PlayerPrefs.SetInt (CurrentLevelPrefString, PlayerPrefs.GetInt (CurrentLevelPrefString) + 1);
		} else {
			Debug.Log ("Completed All");
		}
			Invoke ("LevelCompleteDelay", 1f);
	}

	void LevelCompleteDelay(){
		Time.timeScale = 0;
		ActivatingPanel (2);
		PlayLevelCompleteSound ();
		GamePlaySound (false);
			Invoke ("ShowAdDelay", 2f);
	}

	public void GameOver(){
		Time.timeScale=0;
		ActivatingPanel (3);
		GamePlaySound (false);
		PlayLevelFailedSound ();
		// The reward panel is offered only when this run did not start from a reward.
		if (!RewardStatic.isRewarding) {
			RewardVideoPanel.SetActive (true);
		}else{
			RewardStatic.isRewarding = false;
		}
	}

	/// <summary>
	/// Stars needs at least three entries; values other than 1 to 3 leave the stars as they were.
	/// </summary>
	void CalculatingStars(int stars){
		if (stars == 3) {
			Stars [2].SetActive (true);
			Stars [1].SetActive (true);
			Stars [0].SetActive (true);
		} else if (stars == 2) {
			Stars [2].SetActive (false);
			Stars [1].SetActive (true);
			Stars [0].SetActive (true);
		} else if (stars == 1) {
			Stars [2].SetActive (false);
			Stars [1].SetActive (false);
			Stars [0].SetActive (true);
		}
	}

	public void CloseThisPanel(GameObject panel){
		panel.SetActive (false);
	}

	public void SurvivalModeGameOver(){
		Time.timeScale=0;
		ActivatingPanel (4);
		GamePlaySound (false);
		PlayLevelFailedSound ();
	}

	public void ShowAdDelay(){
	}

	void ShowBestScore(int current_score,int best_score) {
		CurrentScore.text = "Current Score Are "+current_score.ToString();
		BestScore.text = "Best Score Are "+best_score.ToString();
	}
	public void SaveBestScore(int score) {
		// GetInt defaults to 0, so the first score saved, even 0, becomes the best.
		if (PlayerPrefs.GetInt ("BestScore") <= score) {
			PlayerPrefs.SetInt ("BestScore", score);
		}
		ShowBestScore(score,PlayerPrefs.GetInt("BestScore"));
	}
	public void SaveCurrentLevelStars(int StarsObtained){

		CalculatingStars (StarsObtained);
		// For enemy 1 and level 3 the key is "Stars13", the same key LevelSelection reads as
		// currentStarsPrefString plus the level index; only a higher or equal count is stored.
		if (PlayerPrefs.GetInt ("Stars" + EnemySelection.selectedEnemy + LevelSelection.selectedLevel) <= StarsObtained) {
			PlayerPrefs.SetInt ("Stars" + EnemySelection.selectedEnemy +LevelSelection.selectedLevel , StarsObtained);
		}
		Debug.Log("Stars"+EnemySelection.selectedEnemy +LevelSelection.selectedLevel +" Got"+ StarsObtained + " Stars");
	}
}
