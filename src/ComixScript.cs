/*
 * Shows a sequence of comic pages with localized captions while the game is paused and the music
 * is stopped. Each mouse click advances one page. When the pages run out, it saves a shown flag,
 * restores time scale and music, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComixScript : MonoBehaviour {

	public GameObject back;
	public Image comixImage;
	public Text comixText;
	public Sprite[] comixSprites;
	public string[] comixTexts;
	int currentComixID;
	AudioSource aS;
	bool comixShown  = false;

	// Use this for initialization
	void Start () {
		aS = GameObject.Find("MMusic").GetComponent<AudioSource>();
		
		aS.Stop();
		Time.timeScale = 0;

		LoadComix();
		// If the flag was already saved, the comic ends at once.
		if(comixShown) EndComix();

		// Starting at -1 makes the first NextComix call show page 0.
		currentComixID = -1;
		NextComix();
	}


	void Update () {
		if(Input.GetMouseButtonDown(0)) NextComix();
	}

	void SaveComix(){
		PlayerPrefs.SetInt("ComisShown", comixShown ? 1 : 0);
	}

	void LoadComix(){
		comixShown = (PlayerPrefs.GetInt("ComisShown", 0) == 1) ? true : false;
	}

	void NextComix(){
		
		currentComixID++;

		if(currentComixID >= comixSprites.Length){
			EndComix();
		} else {
			comixImage.sprite = comixSprites[currentComixID];
			comixText.text = XLocalization.Get(comixTexts[currentComixID]);
		}
	}

	void EndComix(){
		comixShown = true;
		SaveComix();
		Time.timeScale = 1;
		aS.Play();
		Destroy(gameObject);
	}

	public void ShowComix(){
		back.SetActive(true);
	}
}
