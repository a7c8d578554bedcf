// Stand-in for the analytics service: each event is written to the log instead of being sent.
using UnityEngine;

public static class MediatorUnityAnalytics {

	public static void ClickButton(string button){
		Debug.Log("Analytics: click " + button);
	}

	public static void ShowRewardedVideo(){
		Debug.Log("Analytics: rewarded video shown");
	}
}
