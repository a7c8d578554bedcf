/*
 * Swaps the user panel for the end panel when a game ends, and swaps them back on replay, after
 * which OnReplaySuccess subscribers run.
 */
using System;
using UnityEngine;

public class GameMenu : MonoBehaviour {

	public static GameMenu Instance;

	public GameObject userPanel;
	public GameObject endPanel;

	public event Action OnReplaySuccess;

	void Awake () {
		Instance = this;
	}

	public void OnEnd (bool win, int score, int money, int level) {
		userPanel.SetActive(false);
		endPanel.SetActive(true);
	}

	public void Click_Replay () {
		endPanel.SetActive(false);
		userPanel.SetActive(true);
		OnReplaySuccess?.Invoke();
	}
}
