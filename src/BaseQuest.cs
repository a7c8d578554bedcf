/*
 * Reports a finished quest; only a success raises GTAQuestSystem's shared progress count.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour {

	public void Completed (bool success) {
		if(success) GTAQuestSystem.inst.progress++;
	}
}
