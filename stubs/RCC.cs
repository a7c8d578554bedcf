// Stand-in for the car-controller package (RCC_*): only the members that the scripts call. No car physics or
// AI driving: the AI car only holds its target.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	public bool engineRunning;

	public IEnumerator StartEngine(){
		yield return null;
		engineRunning = true;
	}
}

public class RCC_AICarController : MonoBehaviour {

	public Transform target;
}

public class RCC_Camera : MonoBehaviour {

	public Transform playerCar;
}
