/*
 * Spawns the player character at this object's position and rotation. Once quest progress reaches
 * a threshold, it swaps that character for the second one. The shared character ID decides which
 * one spawns and whether the swap still has to happen.
 */
using UnityEngine;

public class AutoCharSwitcher : MonoBehaviour {

	public static AutoCharSwitcher inst;

	private Transform player;

	int switchPyQuestProgress = 3;

	void Start () {

		inst = this;

		if(MainCharacter.StaticParams.GetCharID() == 1){
			player = Instantiate(NpcAsset.Instance.GetExactNpc("Player2"), this.transform.position, this.transform.rotation);
		} else {
			player = Instantiate(NpcAsset.Instance.GetExactNpc("Player"), this.transform.position, this.transform.rotation);
			// Any ID other than 1 is reset to 0, so Update can later trigger the swap.
			MainCharacter.StaticParams.SetCharID(0);
		}
	}

	void Update(){
		if(GTAQuestSystem.inst.GetProgerss() >= switchPyQuestProgress && MainCharacter.StaticParams.GetCharID() == 0){
			Switch();
		}
	}
	
	public void Switch(){
			Vector3 p = player.position;
			Quaternion r =  player.rotation;
			Destroy(player.gameObject);
			player = Instantiate(NpcAsset.Instance.GetExactNpc("Player2"), p, r);
			MainCharacter.StaticParams.SetCharID(1);
	}
}
