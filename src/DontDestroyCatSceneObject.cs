/*
 * Empty marker; the cut-scene test expects objects carrying it to be kept and unparented after the
 * scene ends.
 */
using UnityEngine;

public class DontDestroyCatSceneObject : MonoBehaviour {
}
