// Does Unity's part for BRIX: builds the main scene, the prefabs and the level scenes in code,
// runs frames of a fixed length on the engine's stand-in and takes touches typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Length of every frame the example and the tests run, in seconds; Wait turns seconds into a
	/// count of these frames, so 1 s is 50 frames.
	/// </summary>
	public const float frame = 0.02f;
	// the layer of what a finger presses: the touch controls' mask takes it alone
	const int touchLayer = 8;

	/// <summary>
	/// Places an object at (x, 0, z) on the play field. Only a positive width gives it a box
	/// collider, one unit high, so any two colliders built here overlap in y, and overlaps and
	/// touches come down to x and z.
	/// </summary>
	static GameObject Thing (string name, float x, float z, float width = 0f, float depth = 0f, string tag = "Untagged", int layer = 0) {
		GameObject g = new GameObject(name) { tag = tag, layer = layer };
		g.transform.position = new Vector3(x, 0, z);
		if (width > 0f) g.AddComponent<BoxCollider>().size = new Vector3(width, 1, depth);
		return g;
	}
	static GameObject Shown (string name) {
		GameObject g = new GameObject(name);
		g.AddComponent<SpriteRenderer>();
		return g;
	}
	static Text Words (string name) {
		return new GameObject(name).AddComponent<Text>();
	}
	static AudioSource Sound (string name) {
		return new GameObject(name).AddComponent<AudioSource>();
	}
	/// <summary>
	/// Makes the object a trigger that moves along z at the speed given; Physics.Step reports an
	/// overlap only where at least one collider is a trigger. The object must already have a
	/// collider, so it must come from Thing with a width.
	/// </summary>
	static GameObject Moving (GameObject g, float z) {
		g.GetComponent<Collider>().isTrigger = true;
		g.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, z);
		return g;
	}
	// a touch zone lying on the bat, moving with it
	static GameObject Zone (GameObject bat, string name, float x) {
		// The zone is made at the bat's z and then parented to the bat. The parent setter keeps
		// the world position, so each zone stays at offset (x, 0, 0) from the bat. With x of -0.5,
		// 0 and 0.5 and a width of 0.5, the three zones tile the bat's 1.5 width from -0.75 to
		// 0.75.
		GameObject zone = Thing(name, x, 0.5f, 0.5f, 0.3f, layer: touchLayer);
		zone.transform.parent = bat.transform;
		return zone;
	}

	// the main scene, with the prefabs and level scenes that it hands on
	public static GameControl Build () {
		// Clears the scene, the physics contacts, the time and the touches, so Build can run
		// again; the tests do this to reload a saved profile.
		Engine.Reset();
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 10, 0);
		camera.AddComponent<Camera>();
		GameControl control = camera.AddComponent<GameControl>();
		// 1 << 8 is 256, so the touch controls' raycasts meet only colliders on layer 8.
		camera.AddComponent<TouchControls>().touchInputMask = 1 << touchLayer;
		Words("Text");
		Words("Level Text").gameObject.AddComponent<LevelText>().CameraObj = camera;
		GameObject timer = Words("Timer").gameObject;
		timer.AddComponent<Timer>();
		Words("Record Time").gameObject.AddComponent<RecordTime>().TimerObj = timer;
		GameObject title = new GameObject("Title");
		title.AddComponent<MeshRenderer>();
		title.AddComponent<TitleFade>().Control = camera;
		control.SelvinexLogoObj = Shown("Selvinex Logo");
		control.FadeObj = Shown("Fade");
		control.FadeObj2 = Shown("Fade 2");
		control.sfxStartGame = Sound("Start Game");
		control.sfxWin = Sound("Win");
		control.sfxGameover = Sound("Game Over");
		control.sfxExtralife = Sound("Extra Life");
		control.sfxSelect = Sound("Select");
		control.sfxSelected = Sound("Selected");

		// the controls, below the play field
		Thing("Control Idle", -2, -2, 1, 1, layer: touchLayer).AddComponent<StickIdle>().ArcadeStick = new GameObject("Arcade Stick");
		Thing("Control Left", -3, -2, 1, 1, layer: touchLayer).AddComponent<StickLeft>();
		Thing("Control Right", -1, -2, 1, 1, layer: touchLayer).AddComponent<StickRight>();
		Thing("Button Fire", 2, -2, 1, 1, layer: touchLayer).AddComponent<ButtonFire>();
		Thing("Button Start", 3.5f, -2, 1, 1, layer: touchLayer).AddComponent<ButtonStart>();

		// the play field: x from -4.25 to 4.25, z up to 11.25
		Thing("Wall", -4.5f, 5, 0.5f, 13, "wall");
		Thing("Wall", 4.5f, 5, 0.5f, 13, "wall");
		Thing("Wall", 0, 11.5f, 9.5f, 0.5f, "wall");
		GameObject bat = Thing("Bat", 0, 0.5f, 1.5f, 0.3f, "bat");
		bat.AddComponent<MeshRenderer>();
		control.Bat = bat;
		Bat batInfo = bat.AddComponent<Bat>();
		Zone(bat, "Bat Left", -0.5f).AddComponent<BatLeft>();
		Zone(bat, "Bat Idle", 0f).AddComponent<BatIdle>();
		Zone(bat, "Bat Right", 0.5f).AddComponent<BatRight>();

		// prefabs, out of the running scene
		GameObject board = new GameObject("Score Board");
		Text score = Words("Score");
		score.transform.parent = board.transform;
		score.gameObject.AddComponent<Score>().BatIconAsset = Engine.Prefab(new GameObject("Bat Icon"));
		control.ScoreAsset = Engine.Prefab(board);
		GameObject selector = new GameObject("Level Selector");
		for (int i = 1; i <= 12; i++) {
			// There are four buttons to a row. Column (i - 1) % 4 gives x of -3, -1, 1 or 3, and
			// row (i - 1) / 4 gives z of 2, 3.5 or 5; level 6, for example, sits at (-1, 3.5).
			GameObject button = Thing("Level " + i, 2f * ((i - 1) % 4) - 3f, 2f + 1.5f * ((i - 1) / 4), 1.5f, 1f, "levelbutton", touchLayer);
			button.AddComponent<SpriteRenderer>().sprite = new Sprite();
			LevelButton info = button.AddComponent<LevelButton>();
			info.Level = i;
			info.SpriteLocked = new Sprite();
			info.SpriteLocked2 = new Sprite();
			info.SpriteSelected = new Sprite();
			button.transform.parent = selector.transform;
		}
		control.LevelSelectorAsset = Engine.Prefab(selector);
		GameObject capsules = new GameObject("Token Capsules");
		capsules.AddComponent<MeshRenderer>();
		capsules.AddComponent<InstructionCapsules>();
		control.TokenCapsules = Engine.Prefab(capsules);
		control.BrixTitleAsset = Engine.Prefab(new GameObject("BRIX Title"));
		// The capsule falls at 3 units a second, which is 0.06 per frame.
		control.laserBatAsset = Engine.Prefab(Moving(Thing("Laser Capsule", 0, 0, 0.6f, 0.3f, "capsule"), -3f));
		batInfo.BallAsset = Engine.Prefab(Moving(Thing("Ball", 0, 0, 0.3f, 0.3f, "ball"), 0f));
		batInfo.BallAsset.AddComponent<Ball>();
		AudioSource brix = Sound("Brix");
		// The brick sound is kept out of the scene. Clones of the laser copy the sfxBrix
		// reference, so every laser shares this one source.
		Engine.Prefab(brix.gameObject);
		GameObject laser = Moving(Thing("Laser", 0, 0, 0.1f, 0.4f, "laser"), 0f);
		laser.AddComponent<Laser>().sfxBrix = brix;
		batInfo.LaserAsset = Engine.Prefab(laser);

		for (int i = 1; i <= 12; i++) SceneManager.scenes[i] = Level;
		return control;
	}

	// a level scene: a few bricks above the bat; no level design is written here
	static void Level () {
		// The bricks sit at z 6, 6.75 and 7.5 and are 0.5 deep, which leaves 0.25 between them.
		for (int i = 0; i < 3; i++) Thing("Brick", 0, 6f + 0.75f * i, 1.4f, 0.5f, "brick").AddComponent<Brick>();
	}

	// a finger on the named object, where it is on the screen now, held for the seconds given, then lifted
	public static void Touch (string name, float seconds = 0f) {
		// Find returns the first object in the scene with that name. The camera maps screen (x, y)
		// to world (x, z), so the object's x and z are the screen point.
		Vector3 at = GameObject.Find(name).transform.position;
		Input.touches = new Touch[] { new Touch { position = new Vector2(at.x, at.z), phase = TouchPhase.Began } };
		Engine.Frame(frame);
		Input.touches[0].phase = TouchPhase.Stationary;
		// Holds the finger for the seconds given, counting the Began frame: 0.5 gives 24
		// Stationary frames and 26 frames in all. A value of 0 gives none, because RoundToInt(-1)
		// leaves the loop unrun, so a plain touch lasts two frames.
		Wait(seconds - frame);
		Input.touches[0].phase = TouchPhase.Ended;
		Engine.Frame(frame);
		Input.touches = new Touch[0];
	}

	public static void Wait (float seconds) {
		// Rounds to the nearest whole frame, so 1.1 s is 55 frames; a time under half a frame, or
		// a negative one, runs no frames.
		for (int i = Mathf.RoundToInt(seconds / frame); i > 0; i--) Engine.Frame(frame);
	}

	// reads "touch NAME [SECONDS]" and "wait SECONDS" until the input ends, printing what the screen shows after each
	public static void Main () {
		// Sets the invariant culture so that parsed seconds and printed positions use a point as
		// the decimal separator, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameControl control = Build();
		Dictionary<Text, string> shown = new Dictionary<Text, string>();
		string line;
		while ((line = Console.ReadLine()) != null) {
			float seconds = 0f;
			string[] words = line.Trim().Split(' ');
			string name = string.Join(" ", words.Skip(1));
			// The last word is taken as seconds only when the whole rest is no object's name and
			// the last word parses as a number. So "touch Control Left 0.5" holds Control Left for
			// 0.5 s, while "touch Level 1" keeps the name Level 1 when that button is in the
			// scene.
			if (words[0] == "touch" && GameObject.Find(name) == null && float.TryParse(words.Last(), out seconds)) name = string.Join(" ", words.Skip(1).SkipLast(1));
			if (words[0] == "wait" && float.TryParse(name, out seconds)) Wait(seconds);
			else if (words[0] == "touch" && GameObject.Find(name) != null) Touch(name, seconds);
			else Console.WriteLine("? touch NAME [SECONDS] | wait SECONDS");

			Console.WriteLine("state: " + control.state);
			foreach (Text text in Object.FindObjectsOfType<Text>()) {
				string was;
				// A Text not seen before leaves was as null, which is treated as empty, so a new
				// Text is printed only once it holds words.
				shown.TryGetValue(text, out was);
				if (text.text != (was ?? "")) Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", " | "));
				shown[text] = text.text;
			}
			if (control.state == GameControl.gameState.startbat || control.state == GameControl.gameState.playing) {
				IEnumerable<string> balls = GameObject.FindGameObjectsWithTag("ball").Select(b => b.transform.position.x.ToString("0.00") + "," + b.transform.position.z.ToString("0.00"));
				Console.WriteLine("bat " + control.Bat.transform.position.x.ToString("0.00") + " ball " + string.Join(" ", balls) + " bricks " + GameObject.FindGameObjectsWithTag("brick").Length);
			}
		}
	}
}
