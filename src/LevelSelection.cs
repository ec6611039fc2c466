/*
 * Builds the level grid for the selected enemy. It reads the highest unlocked index from
 * "Level"+enemy, locks every level above it, highlights that level and shows medals from the
 * stored star counts. It also shows a reward-video button on the first locked level. Start builds
 * both key prefixes before anything reads them. Choosing an unlocked level stores its index and
 * scene name in static fields and loads the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
	/// <summary>
	/// Static; GamePlayManager checks both the unlocked index and selectedLevel against it.
	/// </summary>
	public static int totalLevels =14;
	public float best_time;
	public int medals;
	public int index, currentLevel;
	public GameObject AllLevels,LevelLocked;
	public Sprite[] pressedLevels;
	public Sprite[] LevelsimpleSprites;
	public RectTransform Content;
	public GameObject[] Medals,WatchVideoBtns;
	public static int selectedLevel;
	public AudioSource ad;
	public AudioClip btnclick;
	/// <summary>
	/// False until the call from Start, which lets that call highlight a level without loading it.
	/// </summary>
	bool firstSelectionDone;
	string currentLevelPrefString, currentStarsPrefString;
	public static string LevelToLoad;
	void Start ()
	{
		currentLevelPrefString = "Level" + EnemySelection.selectedEnemy;
		currentStarsPrefString = "Stars" + EnemySelection.selectedEnemy;
		SetTheLastUnlockedLevel ();
		GetAllLevelMedals ();
		setLevelPositions ();
		SetSounds ();
	}
	void GetAllLevelMedals ()
	{

		for (int i = 0; i < AllLevels.transform.childCount; i++) {
			int star_obtain= PlayerPrefs.GetInt (currentStarsPrefString + i.ToString());
			// The star count is used as a child index, so each medal object needs children 0 to 3;
			// a level with no saved stars shows child 0.
			Medals [i].transform.GetChild (star_obtain).gameObject.SetActive (true);
		}
		
	}

	void GetAllLevelBestTime ()
	{
		
	}

	void SetSounds ()
	{
		AudioListener.volume = PlayerPrefs.GetFloat ("SoundVolume", 0.5f);

	}
	public void GiveReward(){
		// Each reward unlocks one more level, up to totalLevels, and reloads the scene to redraw
		// the grid.
		if (PlayerPrefs.GetInt (currentLevelPrefString) < totalLevels) {
			PlayerPrefs.SetInt (currentLevelPrefString, PlayerPrefs.GetInt (currentLevelPrefString) + 1);
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	void SetTheLastUnlockedLevel(){
		currentLevel = PlayerPrefs.GetInt (currentLevelPrefString);
		lockedLevels (currentLevel);
		makeLevelSelected(currentLevel);
		ShowLevelSelectedSprite(currentLevel);
		// When every level is unlocked there is no next level, and no video button is shown.
		if (currentLevel < totalLevels) {
			ShowRewardVideoBtn (currentLevel + 1);
		}
	}
	public void ShowLevelSelectedSprite(int val){
		// The loop bound is the sprite array length, so AllLevels needs at least that many
		// children.
		for (int i = 0; i <LevelsimpleSprites.Length ; i++) {
			if (i == val) {
				AllLevels.transform.GetChild(i).GetComponent<Image>().sprite=pressedLevels[i];

			} else {
				AllLevels.transform.GetChild(i).GetComponent<Image>().sprite=LevelsimpleSprites[i];
			}
		}
	}

	public void ShowRewardVideoBtn(int val){
		for (int i = 0; i < WatchVideoBtns.Length; i++) {
			if (i == val) {
				WatchVideoBtns [i].SetActive (true);
			} else {
				WatchVideoBtns [i].SetActive (false);
			}
		}
	}

	public void setLevelPositions ()
	{
		// A fixed scroll offset, the same however many levels are unlocked.
		Content.anchoredPosition = new Vector2 (1980, 0);

	}


	public void lockedLevels (int val)
	{
		for (int i = 0; i < AllLevels.transform.childCount; i++) {
			// Child 0 of each level is its lock overlay; with val 2, levels 0 to 2 are open.
			if (i <= val) {
				AllLevels.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
			} else {
				AllLevels.transform.GetChild (i).GetChild (0).gameObject.SetActive (true);
			}
		}
	}

	public void makeLevelSelected (int level_no)
	{

		if (level_no <= PlayerPrefs.GetInt (currentLevelPrefString)) {
			// firstSelectionDone is false only during the call from Start, so that call highlights
			// without loading; later taps load right away.
			if (firstSelectionDone) {
				// Select loads the scene, yet the rest of this method still runs in the current
				// frame.
				ad.PlayOneShot (btnclick);
				ShowLevelSelectedSprite (level_no);
				index = level_no;
				Select ();
			}
			ShowLevelSelectedSprite(level_no);
			index = level_no;
			firstSelectionDone = true;
		} else {
			
			// The "Cross" case in ChangeEvents hides this popup again.
			LevelLocked.SetActive (true);
		}
	}

	public void Select ()
	{
		ad.PlayOneShot (btnclick);
		
		// Refuses any index above the unlocked level, whatever set index.
		if (index <= currentLevel) {
			selectedLevel=index;
			// Scene names count from one, so index 0 loads "Level1".
			LevelToLoad = "Level" + (index + 1);
			SceneManager.LoadScene ("Loading");
		}
	}

	public void ChangeEvents (string name)
	{
		ad.PlayOneShot (btnclick);	if (name == "Cross") {
			LevelLocked.SetActive (false);
		} else if (name == "Back"){
			
			SceneManager.LoadScene ("EnemySelection");
		}
	}
}
