/*
 * Drives a pursuing AI car that chases the player, whether on foot or in the player's car. A
 * slider shows the current distance between them. When the distance passes distanceToEscape, the
 * dialog is destroyed, the parent quest is marked completed and this component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreakAwayFromPersecution : MonoBehaviour {

	public Transform dialogWindow;
	public Vector3 offset;
	public float distanceToEscape;
	private Transform dialogWin;
	private Slider slider;
	private Transform target;
	private float value;

	// Use this for initialization
	void Start () {
		target = Camera.main.transform;
		StartCoroutine(GetComponent<RCC_CarControllerV3>().StartEngine());	
		dialogWin  = Instantiate(dialogWindow);
		slider = dialogWin.GetComponentInChildren<Slider>();
		slider.maxValue = distanceToEscape;
		// Places the pursuer at the camera position minus offset.
		transform.position = target.transform.position - offset;
	}

	// Update is called once per frame
	void Update () {
		UpdateTarget();

		if(target) GetComponent<RCC_AICarController>().target = target;
		UpdateSlider();
	}

	void UpdateTarget () {
		if(CharParameters.inst.gameObject.activeSelf){
			target = CharParameters.inst.gameObject.transform;
		} else {
			if(Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar){
				target = Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar;
			} else {
				Debug.Log("player died");
			}	
		}
	}

	void UpdateSlider () {

		if(target) {
			value = (transform.position - target.transform.position).magnitude;
			slider.value = value;
		}
		// When there is no target, value keeps the last measured distance, so escape is judged on
		// that older gap.
		if(slider.maxValue < value){
			Destroy(dialogWin.gameObject);
			GetComponentInParent<BaseQuest>().Completed(true);
			enabled = false;
		}
	}
}
