// The start: does the host's part, as Unity and the scene files would: builds the three scenes, sets the
// fields that the scripts read, wires the buttons, and plays from typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

var runner = new Runner ();
string line;
// Lines run until input ends or a line reports that the game quit. PlayerPrefs reach their file
// only after that, apart from saves the scripts make themselves.
while ((line = Console.ReadLine ()) != null && runner.Line (line)) { }
PlayerPrefs.Save ();

public class Runner {
	/// <summary>
	/// Length in seconds of one simulated frame. Every click, slide or key line runs one frame, and
	/// wait n runs Math.Round(n / Frame) frames, so wait 1 gives 20 frames and wait 4.95 gives 99.
	/// </summary>
	const float Frame = 0.05f;

	public Runner () {
		// The list order fixes the scene indexes 0, 1 and 2, which LoadLevel(0) and LoadLevel by
		// name both resolve to.
		Engine.scenes = new () { ("MainMenu", MainMenu), ("levelSelection", LevelSelection), ("GamePlay", GamePlay) };
		Application.hasQuit = false;
		// LoadLevel only records the index. The zero-length step then performs the load at its
		// end, builds the menu and runs Start on its behaviours without advancing Time.time.
		Application.LoadLevel (0);
		Engine.Step (0);
	}

	// Runs one line; false once the game has quit.
	public bool Line (string line) {
		var word = line.Split (' ');
		// GameObject.Find sees only objects active in the hierarchy. A button on a hidden panel
		// therefore gives null, and its line falls through to not found.
		var target = word.Length > 1 ? GameObject.Find (word [1]) : null;
		switch (word [0]) {
		// A click needs an interactable Button. A locked button, such as a level not yet unlocked,
		// is reported as not found and runs no frame.
		case "click" when target?.GetComponent<Button> () is { interactable: true } button:
			EventSystem.current.currentSelectedGameObject = target;
			button.onClick.Invoke ();
			break;
		case "slide" when target?.GetComponent<Slider> () is { interactable: true } slider:
			slider.value = float.Parse (word [2]);
			break;
		case "key":
			// Engine.Step resets Input.pressed to None at the end of each frame, so the key is
			// seen only by the Updates of the one frame run below.
			Input.pressed = Enum.Parse<KeyCode> (word [1]);
			break;
		case "wait":
			// A wait returns right after its frames and runs no extra one. With Time.timeScale at
			// zero the frames still run, but Time.time does not advance.
			for (int i = (int) Math.Round (float.Parse (word [1]) / Frame); i > 0; i--) Engine.Step (Frame);
			return !Application.hasQuit;
		case "show":
			Show ();
			return true;
		default:
			Console.WriteLine ("not found: " + line);
			return true;
		}
		// This frame lets Update react to the click, slide or key, and lets any scene load that
		// the action requested take effect.
		Engine.Step (Frame);
		return !Application.hasQuit;
	}

	/// <summary>
	/// Prints one line per active object in creation order: its name, then whichever of text,
	/// sprite name, slider value, locked, playing, car z and signal color apply, for example Sound
	/// sound off or Level2 locked.
	/// </summary>
	static void Show () {
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy)) {
			var shown = o.name;
			if (o.GetComponent<Text> () is Text text) shown += " \"" + text.text + "\"";
			if (o.GetComponent<Image> ()?.sprite is Sprite sprite) shown += " " + sprite.name;
			if (o.GetComponent<Slider> () is Slider slider) shown += " " + slider.value;
			if (o.GetComponent<Selectable> () is { interactable: false }) shown += " locked";
			if (o.GetComponent<AudioSource> () is { isPlaying: true }) shown += " playing";
			if (o.GetComponent<TrafficManager> () != null) shown += " z=" + o.transform.position.z;
			if (o.GetComponent<Destinationlight> () is Destinationlight light) shown += " " + light.mat.color;
			Console.WriteLine (shown);
		}
	}

	/// <summary>
	/// activeInHierarchy follows the parent chain, so a child created active under an inactive
	/// panel stays hidden until the panel is shown.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		var o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () => Obj (name, parent, active).AddComponent<T> ();

	/// <summary>
	/// Listeners run in the order given, so Camera calls switchCamftn before clickFtn.
	/// </summary>
	static Button Btn (string name, GameObject parent, params Action [] calls) {
		var button = Add<Button> (name, parent);
		foreach (var call in calls) button.onClick.AddListener (call);
		return button;
	}

	static Sprite Art (string name) => new () { name = name };
	static AudioClip Clip (string name) => new () { name = name };

	/// <summary>
	/// Only MenuPanel starts active. The settings, quit and loading panels are built hidden, so
	/// their buttons cannot be clicked until the menu script shows them.
	/// </summary>
	static void MainMenu () {
		var menu = Obj ("MainMenu").AddComponent<MainMenuScript> ();
		menu.gameObject.AddComponent<AudioSource> ();
		menu.clickSound = Clip ("click");
		menu.BgMusic = Add<AudioSource> ("BgMusic");
		menu.thunder = Add<AudioSource> ("Thunder");
		menu.soldier2 = Add<AudioSource> ("Soldier2");
		menu.soldier3 = Add<AudioSource> ("Soldier3");
		menu.soldier4 = Add<AudioSource> ("Soldier4");
		menu.soundOn = Art ("sound on");
		menu.soundOff = Art ("sound off");
		menu.musicOn = Art ("music on");
		menu.musicOff = Art ("music off");
		var panel = menu.menuPanel = Obj ("MenuPanel");
		Btn ("Play", panel, menu.playBtnFtn);
		Btn ("Settings", panel, menu.openSettingPanel);
		Btn ("MoreGames", panel, menu.MoreGamesFtn);
		Btn ("Share", panel, menu.shareFtn);
		Btn ("OtherApp1", panel, menu._1);
		Btn ("OtherApp2", panel, menu._2);
		panel = menu.settingPanel = Obj ("SettingsPanel", null, false);
		menu.soundBG = Btn ("Sound", panel, menu.soundFtn).gameObject.AddComponent<Image> ();
		menu.musicBG = Btn ("Music", panel, menu.musicFtn).gameObject.AddComponent<Image> ();
		Btn ("CloseSettings", panel, menu.closeSettingPanel);
		panel = menu.quitPanel = Obj ("QuitPanel", null, false);
		Btn ("QuitYes", panel, menu.YesQuit);
		Btn ("QuitNo", panel, menu.NoQuit);
		panel = menu.loadingBarPanel = Obj ("LoadingBarPanel", null, false);
		menu.LoadingBar = Add<Image> ("LoadingBar", panel);
		menu.parachuteImage = Add<Image> ("Parachute", panel);
	}

	static void LevelSelection () {
		var levels = Obj ("LevelSelection").AddComponent<levelSelectionScript> ();
		// Each lambda captures its own n, so LevelN calls levelBtnFtn(N). Array index 0 holds
		// Level1.
		levels.levelButtons = Enumerable.Range (1, 5).Select (n => Btn ("Level" + n, levels.gameObject, () => levels.levelBtnFtn (n))).ToArray ();
	}

	static void GamePlay () {
		var train = Obj ("Train");
		// The train gets a solid 4 by 4 by 20 box tagged Player, and each car gets a 2 by 2 by 4
		// trigger box. Their overlaps therefore reach OnTriggerEnter through the engine's contact
		// pass.
		train.tag = "Player";
		train.AddComponent<Collider> ().size = new Vector3 (4, 4, 20);
		var demo = Obj ("StartDemo").AddComponent<StartDemo> ();
		Obj ("Platform", demo.gameObject);
		Add<Animation> ("TrainDoors", demo.gameObject);
		Obj ("DemoLights", demo.gameObject);
		Btn ("Skip", demo.gameObject, demo.skipDemo);
		demo.people = Enumerable.Range (1, 3).Select (n => { var motor = Add<CharacterMotor> ("Passenger" + n); motor.enabled = false; return motor.gameObject; }).ToArray ();
		demo.blockers = new [] { Obj ("Blocker1"), Obj ("Blocker2"), Obj ("Blocker3") };
		demo.staticpeople = new [] { Obj ("Bystander") };
		demo.enginedoor = Add<Animation> ("EngineDoor").gameObject;
		demo.demoCam = Obj ("DemoCamera");
		// MainCamera and the HUD start inactive, so TrainControls and GUIManager run no Start or
		// Update until they are activated.
		demo.mainCam = Obj ("MainCamera", null, false);
		demo.mainCam.AddComponent<TrainControls> ().hornClip = Clip ("horn");
		demo.mainCam.AddComponent<AudioSource> ();
		demo.bgMusic = Add<AudioSource> ("GameMusic").gameObject;
		demo.fadeOutObj = Obj ("Fade", null, false);

		var gui = Obj ("HUD", null, false).AddComponent<GUIManager> ();
		demo.guiObj = gui.gameObject;
		gui.bgMusic = demo.bgMusic.transform;
		gui.clickSound = Clip ("click");
		gui.doorclose = Clip ("door close");
		gui.crowdAmbient = Clip ("crowd");
		gui.op_doorimg = Art ("door open");
		gui.cl_doorimg = Art ("door closed");
		gui.leverupImg = Art ("lever up");
		gui.leverdownImg = Art ("lever down");
		var panel = gui.gamePlayPanel = Obj ("GamePlayPanel", gui.gameObject);
		gui.speedTex = Add<Text> ("Speed", panel);
		gui.distanceTex = Add<Text> ("Distance", panel);
		gui.passengersTex = Add<Text> ("Passengers", panel);
		gui.openeddoor = Btn ("Door", panel, gui.toggleDoor).gameObject;
		gui.openeddoor.AddComponent<Image> ().sprite = gui.op_doorimg;
		gui.openeddoor.AddComponent<Animation> ();
		// The brake and the accelerator start non-interactable, so click Brake and slide
		// Accelerator give not found until the scripts enable them.
		var brake = Btn ("Brake", panel, gui.applyBreakftn);
		brake.interactable = false;
		var lever = Add<Image> ("Lever", brake.gameObject);
		lever.sprite = gui.leverupImg;
		gui.emergen_lever = lever.gameObject;
		Btn ("ReleaseBrake", panel, gui.releaseBreakftn);
		gui.acceler_slider = Add<Slider> ("Accelerator", panel);
		gui.acceler_slider.interactable = false;
		gui.acceler_slider.onValueChanged.AddListener (gui.changeacceleratorFtn);
		Btn ("Camera", panel, gui.switchCamftn, gui.clickFtn);
		Btn ("Horn", panel, gui.hornSound);
		Btn ("Pause", panel, gui.Paused, gui.clickFtn);
		gui.stopImage = Obj ("StopSign", panel, false);
		gui.peopleIcon = Obj ("PeopleIcon", panel, false);
		gui.pointedhand = Obj ("PointingHand", panel, false);
		gui.cockpitTrain = Obj ("Cockpit", null, false);
		gui.timersoundobj = Obj ("TimerSound", gui.gameObject);
		gui.PausePanel = Obj ("PausePanel", gui.gameObject, false);
		Btn ("Resume", gui.PausePanel, gui.resumeFtn, gui.clickFtn);
		gui.gameOverPanel = Obj ("GameOverPanel", gui.gameObject, false);
		// Both panels get buttons named Restart and Menu. Find returns the first active match, so
		// a line reaches the buttons on whichever panel is shown, trying PausePanel's first.
		foreach (var p in new [] { gui.PausePanel, gui.gameOverPanel }) {
			Btn ("Restart", p, gui.restartFtn, gui.clickFtn);
			Btn ("Menu", p, gui.menuFtn, gui.clickFtn);
		}
		gui.levelClearPanel = Obj ("LevelClearPanel", gui.gameObject, false);
		gui.levelClearPanel2 = Obj ("LastLevelPanel", gui.gameObject, false);
		foreach (var p in new [] { gui.levelClearPanel, gui.levelClearPanel2 })
			Btn ("Next", p, gui.LoadVSAds, gui.clickFtn);
		gui.statsPanel = Obj ("StatsPanel", gui.gameObject, false);
		gui.passengersTexStat = Add<Text> ("PassengersStat", gui.statsPanel);
		gui.distanceTexStat = Add<Text> ("DistanceStat", gui.statsPanel);

		for (int n = 1; n <= 3; n++) {
			var car = Add<TrafficManager> ("Car" + n);
			car.speed = 20;
			// Cars stand at z = 60, 260 and 460 for n = 1, 2 and 3.
			car.transform.position = new Vector3 (0, 0, 200 * n - 140);
			var box = car.gameObject.AddComponent<Collider> ();
			box.size = new Vector3 (2, 2, 4);
			box.isTrigger = true;
		}
		var signal = Obj ("Signal").AddComponent<Destinationlight> ();
		signal.mat = new Material { name = "signal" };
		signal.color1 = new Color (1, 0, 0);
		signal.color2 = new Color (0, 1, 0);
	}
}
