/*
 * Runs a timed cutscene. On start it hides the user panel, switches the player off, mutes the
 * music and parents an optional quest UI under QuestPanel. After timeLife seconds, Stop restores
 * these and destroys the cutscene object.
 */
using UnityEngine;

public class CatSceneLife : MonoBehaviour {

	public float timeLife = 28.0f;
	public GameObject QuestUI;
	private float startTime;

	public static CatSceneLife inst;
	private GameObject curUi;

	// Use this for initialization
	void Start () {
		// A negative timeLife ends the cutscene at once. Stop then skips the restore steps,
		// because nothing was switched off.
		if ( timeLife < 0 ){
			Stop();
			return;
		}

		startTime = Time.time;

		if( GameMenu.Instance ){
			GameMenu.Instance.userPanel.SetActive(false);
		}

		if( QuestSystem.inst ){
			QuestSystem.inst.PlayerSwitchOff();
		}

		GameObject quetCanvas = GameObject.Find("QuestPanel");

		GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = false;

		if( QuestUI ){
			this.curUi = Instantiate(this.QuestUI);
		}

		if( curUi ){
			curUi.transform.SetParent(quetCanvas.transform);
		}
		
		CatSceneLife.inst = this;
	}

	public void Stop() {
		if(timeLife >= 0){
			GameMenu.Instance.userPanel.gameObject.SetActive(true);
			GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = true;

			if(GetComponentInChildren<PlayerPosMarker>()){
					QuestSystem.inst.PlayerSwitchOnInPos(GetComponentInChildren<PlayerPosMarker>().transform);
			} else {
				QuestSystem.inst.PlayerSwitchOnInPos(null);
			}
		}

		// Unparents marked children so they survive the Destroy below.
		foreach(DontDestroyCatSceneObject g in GetComponentsInChildren<DontDestroyCatSceneObject>()){
			g.transform.SetParent(null);
		}

		Destroy(gameObject);
		
		if(curUi){
			Destroy(curUi);
		}
	}

	// Update is called once per frame
	void Update () {

		if( Time.time >  startTime + timeLife ){
			Stop();
		}

	}
}
