/*
 * Wraps Appodeal ads: Start initializes interstitial, banner and rewarded formats, shows the top
 * banner and registers this object for rewarded callbacks. ShowRewarded stores the reward that the
 * finish callback later pays out.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Events;
using UnityEngine.UI;
public class Propaganda : MonoBehaviour, IRewardedVideoAdListener {

	public string appKey = "YOUR_APPODEAL_APP_KEY";

	PropagandaReward currentReward;
	public void ShowInterstitialAds()
	{
		// Does nothing when no interstitial is loaded.
		if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
			Appodeal.show(Appodeal.INTERSTITIAL);
	}

	void Start () {
		Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
		Appodeal.show(Appodeal.BANNER_TOP);
		Appodeal.setRewardedVideoCallbacks(this);
	}

	public void IsShowBanner(bool arg)
	{
		if(arg)
			Appodeal.show(Appodeal.BANNER_TOP);
		else if(!arg)
			Appodeal.hide(Appodeal.BANNER_TOP);
	}
	public bool IsRewardLoaded()
	{
		return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
	}

	public void ShowRewarded(PropagandaReward reward)
	{
		currentReward = reward;
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public void onRewardedVideoLoaded()
	{
	}

	public void onRewardedVideoFailedToLoad()
	{

	}

	public void onRewardedVideoShown()
	{
	}

	public void onRewardedVideoFinished(int amount, string name)
	{
		// The payout uses currentReward rather than the amount and name passed by the SDK, and
		// only if the bundle check passes; otherwise the cheat handler runs.
		if(StaticComponents.instance.configuracaoBase.AntiCheatBundleID())
		{
			StaticComponents.instance.dinheiroManager.AdicionarDinheiro(currentReward.rewardName, currentReward.rewardValue);
			

		}
		else
		{
			StaticComponents.instance.configuracaoBase.CheatDetected();
		}
	}

	public void onRewardedVideoClosed()
	{
	}
}
