/*
 * Shows the countdown popup and pauses the game while it is open. Awake sets timeScale to 0 and
 * Close sets it back to 1. A rewarded video's completion raises SuccessClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SecondChanceDeathWindow : MonoBehaviour {
    public static SecondChanceDeathWindow Instance;

    public Text timeLost;
    public Slider slider;
    public Text countAid;
    public Text countEnergy;

    public event Action SuccessClick;
    void Awake() {
        // Only the first live window registers; a destroyed one compares as null, so the next
        // window can take its place.
        if (!Instance) Instance = this;
        Time.timeScale = 0;
     
    }

    public void Click_RV() {
        AdsManager.Instance.ShowRewardedVideo(() => {
            MediatorUnityAnalytics.ClickButton("RV_Second_Chance_Death");
            MediatorUnityAnalytics.ShowRewardedVideo();
            SuccessClick?.Invoke();
        });
    }

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Close() {
        Time.timeScale = 1;
        Destroy(gameObject);
    }
}
