using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Events;
using UnityEngine.UI;
public class Propaganda : MonoBehaviour, IRewardedVideoAdListener {

	private const int AdInterstitial = 1;
	private const int AdBanner = 4;
	private const int AdBannerPlacement = 16;
	private const int AdRewardedVideo = 128;

	public string appKey = "YOUR_APPODEAL_APP_KEY";

	PropagandaReward currentReward;
	public void ShowInterstitialAds()
	{
		if(Appodeal.isLoaded(AdInterstitial))
			Appodeal.show(AdInterstitial);
	}

	void Start () {
		Appodeal.initialize(appKey, AdInterstitial | AdBanner | AdRewardedVideo);
		Appodeal.show(AdBannerPlacement);
		Appodeal.setRewardedVideoCallbacks(this);
	}

	public void IsShowBanner(bool arg)
	{
		if(arg)
			Appodeal.show(AdBannerPlacement);
		else if(!arg)
			Appodeal.hide(AdBannerPlacement);
	}
	public bool IsRewardLoaded()
	{
		return Appodeal.isLoaded(AdRewardedVideo);
	}

	public void ShowRewarded(PropagandaReward reward)
	{
		currentReward = reward;
		Appodeal.show(AdRewardedVideo);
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
