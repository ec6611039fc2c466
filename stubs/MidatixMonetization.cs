// Stand-in for the MidatixMonetization ad service, which is not rebuilt here: each call prints a line
// starting with "ad:". A rewarded video counts as watched to the end at once, and its reward reaches
// the loaded scene's GiveReward, as the ad's completion would hand it on.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MidatixMonetization
{
	public static MidatixMonetization instance = new MidatixMonetization();

	void Ad([CallerMemberName] string call = null)
	{
		Console.WriteLine("ad: " + call);
	}

	public void LoadInterstitial()
	{
		Ad();
	}

	public void showInterstitialAd()
	{
		Ad();
	}

	public void ShowUnityInterstitial()
	{
		Ad();
	}

	public void showBannerAd()
	{
		Ad();
	}

	public void HideBannerAd()
	{
		Ad();
	}

	public void LoadRewardedVideoAD()
	{
		Ad();
	}

	public void ShowRewardedVideoMediation()
	{
		Ad();
		GiveReward();
	}

	public void ShowUnityRewardedVideo()
	{
		Ad();
		GiveReward();
	}

	void GiveReward()
	{
		foreach (var b in Engine.Behaviours())
			b.Call("GiveReward");
	}
}
