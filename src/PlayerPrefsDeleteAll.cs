/*
 * Erases every saved PlayerPrefs key whenever this object is enabled.
 */
using UnityEngine;

public class PlayerPrefsDeleteAll : MonoBehaviour {

	private void OnEnable(){
		PlayerPrefs.DeleteAll();
	}
}
