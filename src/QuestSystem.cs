/*
 * Hides or shows the player object reached through CharParameters.inst; before showing, a given
 * marker's position and rotation are copied, and a null marker leaves the player in place.
 */
using UnityEngine;

public class QuestSystem : MonoBehaviour {

	public static QuestSystem inst;

	void Awake () {
		inst = this;
	}

	public void PlayerSwitchOff () {
		CharParameters.inst.gameObject.SetActive(false);
	}

	public void PlayerSwitchOnInPos (Transform pos) {
		Transform player = CharParameters.inst.transform;
		if(pos){
			player.position = pos.position;
			player.rotation = pos.rotation;
		}
		player.gameObject.SetActive(true);
	}
}
