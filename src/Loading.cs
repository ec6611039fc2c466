/*
 * Loading screen. It starts an async load of the next scene and shows one interstitial once load
 * progress passes 0.7. Meanwhile it animates two fill images in turn, starting the second only
 * after the first is full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    AsyncOperation asyn;
    public Image loadingImage1, loadingImage2;
    bool adShown, load1Complete;
	
	
	void Awake(){
		MidatixMonetization.instance.HideBannerAd();
		MidatixMonetization.instance.LoadInterstitial();
	}
	
	
    void Start()
    {
        // Mode 0 always loads the GamePlay scene.
        if (ModeSelection.selectedMode == 0)
        {
            asyn = SceneManager.LoadSceneAsync("GamePlay");
        }
        else
        {
            // Every other mode loads the scene name stored by the environment selection screen.
            asyn = SceneManager.LoadSceneAsync(EnvironmentSelection.env);
        }
    }
	
    void Update()
    {
       
        if (asyn.progress > 0.7f && !adShown)
        {
            MidatixMonetization.instance.showInterstitialAd();
            adShown = true;
            
        }
		
		if(!load1Complete){
			// At 0.5 per second, each image fills in about two seconds.
			loadingImage1.fillAmount += 0.5f * Time.deltaTime;
			// Image clamps fillAmount to 1, so this exact comparison turns true once the fill
			// saturates.
			if(loadingImage1.fillAmount == 1f){
				load1Complete = true;
			}
			
			
			
		}else{
			
			loadingImage2.fillAmount += 0.5f * Time.deltaTime;
			
			
		}
       
    }
}
