/*
 * A prompt that, on Click_View, raises OnViewCinima and then schedules its own object for
 * destruction.
 */
using UnityEngine;
using UnityEngine.Events;

public class UICinimaMessage : MonoBehaviour {

	public UnityEvent OnViewCinima;

	public void Click_View () {
		OnViewCinima.Invoke();
		Destroy(gameObject);
	}
}
