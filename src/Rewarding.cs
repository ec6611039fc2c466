/*
 * RewardStatic keeps a reward flag and kill count across a scene reload; with 5 stored kills and
 * the flag set, Enemies returns 4, otherwise 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Rewarding : MonoBehaviour {

	public int Enemies{
	
		get{ if (RewardStatic.isRewarding) {
				return	RewardStatic.EnemyKilled-1;
			} else {
				return 0;
			}
		}

	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
public static class RewardStatic{
	public static bool isRewarding;
	public static int  EnemyKilled;
}
