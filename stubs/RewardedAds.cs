// Stand-in for the ad service, which can't be reached here: the ad it would show is written to the log.
using UnityEngine;

public enum VideoAdSource { QuickMatch, Challenge }

public class RewardedAds : MonoBehaviour
{
	public static RewardedAds instance;

	void Awake()
	{
		instance = this;
	}

	public void ShowVideoAd(VideoAdSource a_source)
	{
		Debug.Log("RewardedAds :: showing video ad for " + a_source);
	}

	public void ShowStaticInterstitialAd()
	{
		Debug.Log("RewardedAds :: showing static interstitial ad");
	}
}
