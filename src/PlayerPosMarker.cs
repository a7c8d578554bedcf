/*
 * Empty marker; the cut-scene test expects the player moved to its position when the scene ends.
 */
using UnityEngine;

public class PlayerPosMarker : MonoBehaviour {
}
