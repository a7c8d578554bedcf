/*
 * Publishes a list of character transforms; GetExactNpc returns the first with exactly that name,
 * or null.
 */
using UnityEngine;

public class NpcAsset : MonoBehaviour {

	public static NpcAsset Instance;

	public Transform[] npcs;

	void Awake () {
		Instance = this;
	}

	public Transform GetExactNpc (string npcName) {
		foreach(Transform npc in npcs){
			if(npc.name == npcName) return npc;
		}
		return null;
	}
}
