/*
 * Holds the aid and energy count labels; Awake publishes the instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapContinueWindow : MonoBehaviour {

	public static TapContinueWindow Instance;

	public Text countAid;
	public Text countEnergy;

	void Awake () {
		Instance = this;
	}
}
