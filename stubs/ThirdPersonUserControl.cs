// Stand-in for Standard Assets' third-person control: an empty script that marks the player's character.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson {

	public class ThirdPersonUserControl : MonoBehaviour {
	}
}
