// Does the engine's part for the game's opening scene (builds it in code, runs frames and clicks)
// on the stand-in engine in stubs/.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

static class Program {

	static void Main () {
		new GameObject("MMusic").AddComponent<AudioSource>().Play();
		// Two inactive character templates; the switcher picks one by the saved character ID,
		// which reads 0 here because nothing sets it.
		new GameObject("NpcAsset").AddComponent<NpcAsset>().npcs = new[] { Player("Player"), Player("Player2") };
		new GameObject("GTAQuestSystem").AddComponent<GTAQuestSystem>();
		new GameObject("QuestSystem").AddComponent<QuestSystem>();
		new GameObject("AutoCharSwitcher").AddComponent<AutoCharSwitcher>().transform.position = new Vector3(5, 0, 10);
		new GameObject("Camera").AddComponent<Camera>().gameObject.AddComponent<CameraFollowChar>();

		// The comic object starts inactive, so its scripts wake only when the shower turns it on;
		// comixTexts holds lookup keys, not the shown lines.
		GameObject comixObject = new GameObject("Comix");
		comixObject.SetActive(false);
		ComixScript comix = comixObject.AddComponent<ComixScript>();
		comix.comixImage = comixObject.AddComponent<Image>();
		comix.comixText = comixObject.AddComponent<Text>();
		comix.comixSprites = new[] { new Sprite(), new Sprite() };
		comix.comixTexts = new[] { "comix_1", "comix_2" };
		new GameObject("ComixShower").AddComponent<ComixShower>().comix = comixObject;

		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		// The comic destroys its own script after the last page, which turns this test false and
		// ends the loop.
		while (comix) {
			Debug.Log("Comic: " + comix.comixText.text);
			// Frame empties the pressed set at its end, so each click counts for one frame only.
			Engine.Click(0);
			Engine.Frame(0.02f);
		}
		Engine.Frame(0.02f);
		// FindObjectOfType skips inactive objects, so this finds the spawned copy, not either
		// template.
		Debug.Log("Spawned: " + Object.FindObjectOfType<ThirdPersonUserControl>().name);
		Debug.Log("Camera at " + Camera.main.transform.position);
	}

	/// <summary>
	/// Builds an inactive template: a root with the control script and a Rigidbody, plus a Body
	/// child one unit up with its own Rigidbody.
	/// </summary>
	static Transform Player (string name) {
		GameObject player = new GameObject(name);
		player.SetActive(false);
		player.AddComponent<ThirdPersonUserControl>();
		player.AddComponent<Rigidbody>();
		GameObject body = new GameObject("Body");
		body.transform.SetParent(player.transform);
		body.transform.position = Vector3.up;
		body.AddComponent<Rigidbody>();
		return player.transform;
	}
}
