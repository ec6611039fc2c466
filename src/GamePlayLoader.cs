/*
 * Enables only the child whose index equals the static level selection and disables the rest; the
 * level is read once at Start.
 */
using UnityEngine;

public class GamePlayLoader : MonoBehaviour {

	int CurrentLevel;
	
	void Start () {
		CurrentLevel = LevelSelection.selectedLevel;
		PlayCurrentSelectedLevel (CurrentLevel);
	}
	
	void PlayCurrentSelectedLevel (int level) {
		for (int i = 0; i < transform.childCount; i++) {
			if (i == level) {
				transform.GetChild (i).gameObject.SetActive (true);
			} else {
				transform.GetChild (i).gameObject.SetActive (false);	
			}
		}
	}
}
