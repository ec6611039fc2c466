/*
 * Drives the enemy-choice screen. The chosen index lives in a static field, is restored from
 * PlayerPrefs in Start, and is shown by three loops that each turn on one child (the model, the
 * name and the pressed button image) and turn off the rest. SetEnemyAndLoad changes the choice
 * without saving it, and Select saves it before opening the level list. GamePlayManager and
 * LevelSelection read selectedEnemy to build their per-enemy PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemySelection : MonoBehaviour
{
	public GameObject Enemies,ZombieNames,AllEnemyImages;
	/// <summary>
	/// Static, so it survives scene loads; other scenes use it as part of the "Level" and "Stars"
	/// key names.
	/// </summary>
	public static int selectedEnemy=0;
	public Sprite[] pressedForm;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] EnemysimpleSprites;
	void Awake ()
	{
		
	}
	void Start ()
	{ 
		SetSounds ();
		// GetInt returns 0 for a key never saved, so a first run selects enemy 0.
		selectedEnemy = PlayerPrefs.GetInt ("SelectedEnemy");
		
		AnimationOfSelectedEnemy (selectedEnemy);
		ShowEnemySelectedSprite (selectedEnemy);
		ZombieNameActivation (selectedEnemy);
		Invoke ("ShowAdDelay", 1);
	}
	void SetSounds ()
	{
		AudioListener.volume = PlayerPrefs.GetFloat ("SoundVolume", 0.5f);
		
	}

	void ShowAdDelay ()
	{
		
		
	}

	public void SetEnemyAndLoad (int enemy)
	{
		// Only the static value changes here; leaving through Back keeps the saved choice, which
		// Start reads back next time.
		selectedEnemy = enemy;
		AnimationOfSelectedEnemy (selectedEnemy);
		ShowEnemySelectedSprite (selectedEnemy);
		ZombieNameActivation (selectedEnemy);		
		ad.PlayOneShot (ac);
	}

	/// <summary>
	/// Both sprite arrays are indexed by child position, so each needs at least as many entries as
	/// AllEnemyImages has children; a val outside that range leaves every button plain.
	/// </summary>
	public void ShowEnemySelectedSprite(int val){
		for (int i = 0; i < AllEnemyImages.transform.childCount; i++) {
			if (i == val) {
				AllEnemyImages.transform.GetChild(i).GetComponent<Image>().sprite=pressedForm[i];
				
			} else {
				AllEnemyImages.transform.GetChild(i).GetComponent<Image>().sprite=EnemysimpleSprites[i];
			}
		}
	}

	public void ZombieNameActivation(int val){

		for (int i = 0; i <ZombieNames.transform.childCount ; i++) {
				if (i == val) {
					ZombieNames.transform.GetChild(i).gameObject.SetActive(true);
				} else {
					ZombieNames.transform.GetChild(i).gameObject.SetActive(false);
			
				}
			}
	}

	public void AnimationOfSelectedEnemy(int val){
	
		for (int i = 0; i <Enemies.transform.childCount ; i++) {
			if (i == val) {
				Enemies.transform.GetChild (i).gameObject.SetActive (true);
			} else {
				Enemies.transform.GetChild (i).gameObject.SetActive (false);
			
			}
		}

	}
	public void Select ()
	{
		PlayerPrefs.SetInt ("SelectedEnemy", selectedEnemy);
		ad.PlayOneShot (ac);
		SceneManager.LoadScene ("LevelSelection");
	}

	public void Back ()
	{
		ad.PlayOneShot (ac);
		SceneManager.LoadScene ("ModeSelection");
	}
}
