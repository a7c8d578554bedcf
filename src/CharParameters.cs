/*
 * Holds the player's InventarAids and InventarEnergetics counts; Awake publishes the instance as
 * inst.
 */
using UnityEngine;

public class CharParameters : MonoBehaviour {

	public static CharParameters inst;

	public int InventarAids;
	public int InventarEnergetics;

	void Awake () {
		inst = this;
	}
}
