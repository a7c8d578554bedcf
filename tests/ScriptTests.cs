/*
 * Checks the game scripts by building small scenes in code on the engine from stubs/ and stepping
 * one-second frames. The constructor empties the scene, coroutines, time and PlayerPrefs before
 * each test; that state is static, so parallel runs are turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene in code and runs frames on the stand-in engine.
public class ScriptTests {

	public ScriptTests () {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
	}

	static T Add<T> (string name = "Object") where T : Component, new() => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// Parenting comes first, so the component wakes only if the parent is active.
	/// </summary>
	static T Child<T> (Component parent) where T : Component, new() {
		GameObject child = new GameObject("Child");
		child.transform.SetParent(parent.transform);
		return child.AddComponent<T>();
	}

	/// <summary>
	/// Each frame adds 1 × timeScale to Time.time, so at timeScale 0 time stands still.
	/// </summary>
	static void Frames (int count) {
		for (int i = 0; i < count; i++) Engine.Frame(1);
	}

	/// <summary>
	/// Deactivated before the script is added, so no Awake runs until a copy is made or the object
	/// is turned on.
	/// </summary>
	static GameObject Prefab<T> (out T script, string name = "Prefab") where T : Component, new() {
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		script = prefab.AddComponent<T>();
		return prefab;
	}

	// A player with a Rigidbody on its root and one on its body.
	static Transform Player (string name) {
		Prefab(out Rigidbody root, name).AddComponent<ThirdPersonUserControl>();
		Child<Rigidbody>(root).transform.position = Vector3.up;
		return root.transform;
	}

	/// <summary>
	/// Frames are one second long, so clip lengths 2 and 1 count in frames: the second clip should
	/// follow the first, and nothing should play once both are done.
	/// </summary>
	[Fact]
	public void AnimationListPlaysEachClipOnceInOrder () {
		var an = Add<Animation>();
		AnimationClip[] clips = { new AnimationClip { length = 2 }, new AnimationClip { length = 1 } };
		an.gameObject.AddComponent<AnimationListAutoPlay>().animations = clips;
		Frames(2);
		Assert.Same(clips[0], an.clip);
		Frames(1);
		Assert.Same(clips[1], an.clip);
		Frames(2);
		Assert.False(an.isPlaying);
	}

	/// <summary>
	/// Saved ID 1 picks Player2, the second template; 7 is out of range, so Player spawns and the
	/// ID is reset to 0. Two successes and one failure give progress 2.
	/// </summary>
	[Theory, InlineData(1, "Player2"), InlineData(7, "Player")]
	public void CharSwitcherSpawnsSavedCharacterAndSwitchesAfterThreeQuests (int savedId, string spawned) {
		MainCharacter.StaticParams.SetCharID(savedId);
		Add<NpcAsset>().npcs = new[] { Player("Player"), Player("Player2") };
		Add<GTAQuestSystem>();
		var quest = Add<BaseQuest>();
		Add<AutoCharSwitcher>().transform.position = new Vector3(1, 0, 2);
		quest.Completed(true);
		quest.Completed(true);
		quest.Completed(false);
		Frames(2);
		Transform player = Object.FindObjectOfType<ThirdPersonUserControl>().transform;
		Assert.Equal(spawned, player.name);
		Assert.Equal(new Vector3(1, 0, 2), player.position);
		Assert.Equal(savedId == 1 ? 1 : 0, MainCharacter.StaticParams.GetCharID());

		player.position = new Vector3(4, 0, 4);
		// The third success makes progress 3, which should swap in Player2 at the current
		// character's position and save ID 1.
		quest.Completed(true);
		Frames(3);
		player = Assert.Single(Object.FindObjectsOfType<ThirdPersonUserControl>()).transform;
		Assert.Equal("Player2", player.name);
		Assert.Equal(new Vector3(4, 0, 4), player.position);
		Assert.Equal(1, MainCharacter.StaticParams.GetCharID());
	}

	[Fact]
	public void PursuerChasesThePlayerUntilEscaped () {
		Add<GTAQuestSystem>();
		var cam = Add<Camera>();
		cam.transform.position = new Vector3(0, 0, 10);
		var carCamera = cam.gameObject.AddComponent<RCC_Camera>();
		var player = Add<CharParameters>();
		var ai = Child<RCC_AICarController>(Add<BaseQuest>());
		var engine = ai.gameObject.AddComponent<RCC_CarControllerV3>();
		var chase = ai.gameObject.AddComponent<BreakAwayFromPersecution>();
		chase.dialogWindow = Prefab(out Slider _).transform;
		chase.offset = new Vector3(0, 0, 5);
		chase.distanceToEscape = 20;
		Frames(1);
		var slider = Object.FindObjectOfType<Slider>();
		// The player is at the origin, so the car starts at the offset, (0, 0, 5).
		Assert.Equal(new Vector3(0, 0, 5), ai.transform.position);
		Assert.True(engine.engineRunning);
		Assert.Equal(20, slider.maxValue);

		// With the player hidden, the pursuer is expected to chase the car held by
		// RCC_Camera.playerCar.
		player.gameObject.SetActive(false);
		carCamera.playerCar = new GameObject("Car").transform;
		Frames(1);
		Assert.Same(carCamera.playerCar, ai.target);

		player.gameObject.SetActive(true);
		player.transform.position = new Vector3(0, 0, -10);
		Frames(1);
		// The player at z = -10 and the car at z = 5 are 15 apart, the value the slider shows.
		Assert.Equal(15, slider.value);
		Assert.Same(player.transform, ai.target);
		player.transform.position = new Vector3(0, 0, -16);
		// At z = -16 the distance is 21, past distanceToEscape 20: the slider window should be
		// gone and one quest counted.
		Frames(3);
		Assert.False((bool)slider);
		Assert.Equal(1, GTAQuestSystem.inst.GetProgerss());
	}

	[Fact]
	public void CameraFollowsTheEnabledCharactersBody () {
		var idle = Player("Idle");
		idle.GetComponent<ThirdPersonUserControl>().enabled = false;
		idle.gameObject.SetActive(true);
		Transform player = Player("Player");
		player.position = new Vector3(2, 0, 0);
		player.forward = new Vector3(1, 0, 0);
		player.gameObject.SetActive(true);
		var cam = Add<CameraFollowChar>();
		Frames(2);
		// Index 1 is the body, because Tree lists the root before its children.
		Assert.Same(player.GetComponentsInChildren<Rigidbody>()[1], cam.target);
		// The body is at (2, 1, 0) facing +x; the camera sits 3 behind and 1 above, at (-1, 2, 0),
		// and looks at (7, 1, 0), 5 ahead: (7, 1, 0) - (-1, 2, 0) = (8, -1, 0).
		Assert.Equal(new Vector3(-1, 2, 0), cam.transform.position);
		Vector3 look = new Vector3(8, -1, 0);
		Assert.Equal(look * (1 / look.magnitude), cam.transform.forward);
	}

	/// <summary>
	/// With timeLife 2, the game UI, music and player should be hidden after one frame and restored
	/// after four.
	/// </summary>
	[Fact]
	public void CutSceneHidesTheGameUntilItsLifeEnds () {
		var menu = Add<GameMenu>();
		menu.userPanel = new GameObject("UserPanel");
		Add<QuestSystem>();
		var player = Add<CharParameters>();
		var music = Add<AudioSource>("MMusic");
		var questPanel = new GameObject("QuestPanel");
		var scene = Add<CatSceneLife>();
		scene.timeLife = 2;
		scene.QuestUI = Prefab(out Text _);
		Child<PlayerPosMarker>(scene).transform.position = new Vector3(3, 0, 3);
		var kept = Child<DontDestroyCatSceneObject>(scene);
		Frames(1);
		Assert.False(menu.userPanel.activeSelf || music.enabled || player.gameObject.activeSelf);
		Text ui = Object.FindObjectOfType<Text>();
		Assert.Same(questPanel.transform, ui.transform.parent);

		Frames(2);
		Assert.True((bool)scene);
		Frames(1);
		Assert.True(menu.userPanel.activeSelf && music.enabled && player.gameObject.activeSelf);
		Assert.Equal(new Vector3(3, 0, 3), player.transform.position);
		Assert.True(kept && !kept.transform.parent);
		Assert.False(scene || ui);

		menu.userPanel.SetActive(false);
		player.gameObject.SetActive(false);
		scene = Add<CatSceneLife>();
		// A negative lifetime should end the scene within one frame without re-showing what was
		// already hidden.
		scene.timeLife = -1;
		Frames(1);
		Assert.False(scene || menu.userPanel.activeSelf || player.gameObject.activeSelf);
	}

	[Fact]
	public void CinemaTriggerOffersThePromptToThePlayer () {
		var player = Add<Collider>();
		player.gameObject.AddComponent<CharParameters>();
		Resources.Add("UICinimaMessage", Prefab(out UICinimaMessage _));
		var trigger = Add<CinimaTrigger>();
		int shown = 0;
		trigger.OnShowCinima.AddListener(() => shown++);
		trigger.enabled = false;
		Assert.DoesNotContain(trigger, CinimaTrigger.listCinimas);
		trigger.enabled = true;
		Assert.Contains(trigger, CinimaTrigger.listCinimas);

		Frames(5);
		// There is no physics, so SendMessage calls OnTriggerEnter directly; a collider without
		// CharParameters should raise no prompt.
		trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
		Assert.Null(Object.FindObjectOfType<UICinimaMessage>());
		trigger.gameObject.SendMessage("OnTriggerEnter", player);
		// The prompt comes from the prefab registered with Resources.Add; viewing it should fire
		// OnShowCinima once, and the trigger should not offer it again.
		Object.FindObjectOfType<UICinimaMessage>().Click_View();
		Frames(1);
		trigger.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.Null(Object.FindObjectOfType<UICinimaMessage>());
		Assert.Equal(1, shown);
	}

	static ComixScript Comix () {
		ComixScript comix;
		// The test expects the prefab object itself to be shown, not a copy, since it checks the
		// prefab's own script.
		Add<ComixShower>().comix = Prefab(out comix);
		comix.comixImage = comix.gameObject.AddComponent<Image>();
		comix.comixText = comix.gameObject.AddComponent<Text>();
		comix.comixSprites = new[] { new Sprite(), new Sprite() };
		comix.comixTexts = new[] { "comix_1", "comix_2" };
		Frames(2);
		return comix;
	}

	[Fact]
	public void ComicPausesTheGameUntilClickedThrough () {
		var music = Add<AudioSource>("MMusic");
		music.Play();
		var comix = Comix();
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);
		Assert.Same(comix.comixSprites[0], comix.comixImage.sprite);
		Assert.Equal("The city sleeps, but someone is watching.", comix.comixText.text);
		Engine.Click(0);
		Frames(1);
		Assert.Same(comix.comixSprites[1], comix.comixImage.sprite);
		Engine.Click(0);
		Frames(1);
		Assert.True(!comix && music.isPlaying && Time.timeScale == 1);

		music.Stop();
		// With PlayerPrefs kept within the test, a second comic should be gone at once and leave
		// the music playing.
		Assert.False((bool)Comix());
		Assert.True(music.isPlaying);
	}

	/// <summary>
	/// Fills each public Text or Slider field of T with a new component on an inactive prefab.
	/// </summary>
	static GameObject Window<T> (out T window) where T : Component, new() {
		GameObject prefab = Prefab(out window);
		foreach (var field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Text)) field.SetValue(window, prefab.AddComponent<Text>());
			if (field.FieldType == typeof(Slider)) field.SetValue(window, prefab.AddComponent<Slider>());
		}
		return prefab;
	}

	[Fact]
	public void SecondChanceOfferRestoresThePlayerOrExpires () {
		var menu = Add<GameMenu>();
		menu.userPanel = new GameObject("UserPanel");
		menu.endPanel = new GameObject("EndPanel");
		var player = Add<CharParameters>();
		var offer = Add<SecondChanceDeathController>();
		offer.enable = true;
		offer.countBonusAid = 2;
		offer.countBonusEnergy = 3;
		offer.questing = Window(out SecondChanceDeathWindow _);
		offer.success = Window(out TapContinueWindow _);
		Frames(1);

		SecondChanceDeathController.OpenWindow();
		var window = SecondChanceDeathWindow.Instance;
		Assert.Equal("2", window.countAid.text);
		Assert.Equal(0, Time.timeScale);
		Frames(2);
		Assert.Equal("04:970", window.timeLost.text);
		// AdsManager in stubs rewards at once; one aid and one energy should be given, and the
		// continue window should show the energy bonus.
		window.Click_RV();
		Frames(1);
		Assert.Equal((1, 1), (player.InventarAids, player.InventarEnergetics));
		Assert.Equal("3", TapContinueWindow.Instance.countEnergy.text);
		Assert.True(!window && Time.timeScale == 1);

		menu.endPanel.SetActive(false);
		SecondChanceDeathController.OpenWindow();
		window = SecondChanceDeathWindow.Instance;
		// An unanswered offer should last 166 frames and close on the 167th, opening the end
		// panel.
		Frames(166);
		Assert.True(window && !menu.endPanel.activeSelf);
		Frames(1);
		Assert.True(!window && menu.endPanel.activeSelf);

		menu.endPanel.SetActive(false);
		offer.enable = false;
		// With the offer disabled, OpenWindow should go straight to the end panel.
		SecondChanceDeathController.OpenWindow();
		Assert.True(menu.endPanel.activeSelf);
	}
}
