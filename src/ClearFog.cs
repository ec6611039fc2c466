using UnityEngine;

public class ClearFog : MonoBehaviour {
	/// <summary>
	/// Fog is switched off whenever this object is enabled, and it stays off for the rest of the
	/// scene.
	/// </summary>
	void OnEnable () {
		RenderSettings.fog = false;
	}
	
	// Update is called once per frame
	void Update () {
			}
}
