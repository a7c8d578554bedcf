/*
 * Runs the "second chance" offer when the player dies. OpenWindow either shows a countdown window
 * or, when disabled, goes straight to the end-of-run flow through GameMenu. Show spawns the
 * window, fills in its bonus counts and subscribes to its SuccessClick. Update then drives the
 * countdown each frame until the player succeeds or time runs out. The proccess and isClick flags
 * decide which of the two paths finishes the offer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SecondChanceDeathController : MonoBehaviour {

    public bool enable;
    public int countBonusAid;
    public int countBonusEnergy;
    /// <summary>
    /// Remaining countdown. Show resets it to maxTime seconds and Update lowers it.
    /// </summary>
    TimeSpan currentTime;
    public int maxTime = 5;
    bool proccess;
    public static SecondChanceDeathController Instance;

    public GameObject questing;
    public GameObject success;

    /// <summary>
    /// Set by the success handler so that Update stops counting and never calls FailedTap for an
    /// offer that was taken.
    /// </summary>
    bool isClick = false;

    /// <summary>
    /// Does nothing until some controller's Start has set Instance.
    /// </summary>
    public static void OpenWindow() {
        if (Instance) {
            if (Instance.enable) Instance.Show();
            else Instance.FailedTap();
        }
    }

    void Show() {
        currentTime = new TimeSpan(0, 0, maxTime);
        proccess = true;
        isClick = false;
        // Must come first: the window's Awake sets SecondChanceDeathWindow.Instance, which the
        // next lines use.
        Instantiate(questing);
        SecondChanceDeathWindow.Instance.countAid.text = countBonusAid.ToString();
        SecondChanceDeathWindow.Instance.countEnergy.text = countBonusEnergy.ToString();
        // Runs once the rewarded video completes; Close also restores timeScale.
        SecondChanceDeathWindow.Instance.SuccessClick += () => {
            isClick = true;
            restorePlayer();
            SecondChanceDeathWindow.Instance.Close();
            CharParameters.inst.InventarAids += 1;
            CharParameters.inst.InventarEnergetics += 1;
            Instantiate(success);

            if (TapContinueWindow.Instance) {
                TapContinueWindow.Instance.countAid.text = countBonusAid.ToString();
                TapContinueWindow.Instance.countEnergy.text = countBonusEnergy.ToString();
            }
        };
    }

    void restorePlayer() {
        GameMenu.Instance.OnEnd(false, 0, 0, -1);
        GameMenu.Instance.OnReplaySuccess += () => { };
    }

    void Start() {
        // Only the first controller to start becomes Instance.
        if (!Instance) Instance = this;
    }


    void FailedTap() {
        GameMenu.Instance.OnEnd(false, 0, 0, -1);
        // Hooks restorePlayer to a later successful replay.
        GameMenu.Instance.OnReplaySuccess += restorePlayer; 
    }


    void Update() {
        if (proccess && !isClick) {
            // Counts down a fixed 30 ms per frame rather than by elapsed time, so it still runs
            // while timeScale is 0. With maxTime 5, 166 steps leave 20 ms, and it expires on frame
            // 167.
            if (currentTime.TotalMilliseconds < 30) {
                proccess = false;
                currentTime = new TimeSpan(0, 0, 0);
                SecondChanceDeathWindow.Instance.Close();
                FailedTap();
            }
            SecondChanceDeathWindow.Instance.timeLost.text = currentTime.Seconds.ToString("00") + ":" + currentTime.Milliseconds.ToString("000");
            SecondChanceDeathWindow.Instance.slider.value = ((float)currentTime.TotalSeconds / maxTime);
            currentTime = currentTime - new TimeSpan(0, 0, 0, 0, 30);
        }
    }
}
