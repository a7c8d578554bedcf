/*
 * Counts successful quests; Awake publishes the instance, and GetProgerss returns the count.
 */
using UnityEngine;

public class GTAQuestSystem : MonoBehaviour {

	public static GTAQuestSystem inst;

	public int progress;

	void Awake () {
		inst = this;
	}

	public int GetProgerss () {
		return progress;
	}
}
