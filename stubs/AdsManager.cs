// Stand-in for the ad network's service: no ad is shown; a rewarded video counts as watched at once.
using System;

public class AdsManager {

	public static AdsManager Instance = new AdsManager();

	public void ShowRewardedVideo(Action onRewarded){
		onRewarded();
	}
}
