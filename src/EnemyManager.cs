/*
 * Activates only the child whose index equals the static enemy selection and deactivates every
 * other child, once at Start.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	int selectedEnemy {
		get{
			return EnemySelection.selectedEnemy;
		}
	}
	void Start () {
		ActivateTheSelectedEnemy (selectedEnemy);
	}
	
	/// <summary>
	/// An index outside 0 to childCount minus 1 leaves every child inactive.
	/// </summary>
	void ActivateTheSelectedEnemy (int val) {
		for (int i = 0; i < transform.childCount; i++) {
			if (i == val) {
				transform.GetChild (i).gameObject.SetActive (true);
			} else {
				transform.GetChild (i).gameObject.SetActive (false);	
			}
		}
	}
}
