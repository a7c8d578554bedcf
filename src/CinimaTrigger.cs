/*
 * Offers an optional cinematic when the player's root object enters this trigger. It shows a
 * message UI loaded from Resources by goName, and when that UI reports a view request it fires
 * OnShowCinima. Enabled instances are kept in a static list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CinimaTrigger : MonoBehaviour {

	public static List<CinimaTrigger> listCinimas = new List<CinimaTrigger>();

	public float limitTime = 30.0f;
	float lastTime;
	[SerializeField]
	public UnityEvent OnShowCinima;
	const string goNameMessage = "UICinimaMessage";
	public string goName = goNameMessage;

	private UICinimaMessage m_UICinimaMessage;


	void OnEnable(){
		listCinimas.Add(this);
	}

	void OnDisable(){
		listCinimas.Remove(this);
	}

	// Use this for initialization
	void OnTriggerEnter (Collider c){
		
		if(c.transform.root == CharParameters.inst.transform){
			
			// A lastTime of zero means the offer was never shown. Otherwise it repeats at most
			// once per limitTime seconds, for example once every 30 s.
			if(Time.time - lastTime >= limitTime || lastTime == 0){
				
				lastTime = Time.time;

				m_UICinimaMessage = FindObjectOfType<UICinimaMessage>();

				if(!m_UICinimaMessage){
					m_UICinimaMessage = (Instantiate(Resources.Load(goName)) as GameObject).GetComponent<UICinimaMessage>();
					m_UICinimaMessage.gameObject.SetActive(true);
					m_UICinimaMessage.OnViewCinima.AddListener(OnShowCinimaFromMessage);
				} 
			}
		}
	}

	private void OnShowCinimaFromMessage ()
	{
		OnShowCinima.Invoke();
	}

}
