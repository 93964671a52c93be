// The start: does the host's part for the game's scripts. It builds each scene's objects (the
// scenes themselves are not written), wires the scripts' public fields by name, hands taps and keys
// to the engine stand-in and runs frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game {
	/// <summary>
	/// The order is the scene index: LoadLevel(4) builds Level1 and LoadLevel(9) builds FreeDrive.
	/// Build reuses entries 4 to 8 as the names of the level buttons, so inserting a name shifts
	/// every index that the scripts and tests use.
	/// </summary>
	static readonly string[] scenes = { "MainMenu", "help", "ModeSelection", "LevelSelection",
		"Level1", "Level2", "Level3", "Level4", "Level5", "FreeDrive" };

	/// <summary>Options: --android, --screen WIDTHxHEIGHT. Commands come from standard input.</summary>
	public static void Main(string[] args) {
		if (args.Contains("--android"))
			Host.platform = RuntimePlatform.Android;
		// The value follows the flag as WIDTHxHEIGHT, so "--screen 1280x720" splits into "1280"
		// and "720".
		int screen = Array.IndexOf(args, "--screen");
		if (screen >= 0)
		{
			string[] size = args[screen + 1].Split('x');
			Host.width = int.Parse(size[0]);
			Host.height = int.Parse(size[1]);
		}
		Begin(0);
		string line;
		// Reads one command per line until input ends or Application.Quit sets Host.quit.
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Begin(int scene) {
		Host.scenes = scenes;
		Host.build = Build;
		// LoadLevel only records the index. In the frame below, the old scene's scripts, if any,
		// still get Start and Update first, and then the new scene is cleared, built and sent
		// Awake. Its Start waits for the frame of the first command.
		Application.LoadLevel(scene);
		Host.Frame();
	}

	/// <summary>click NAME, key KEY, wait SECONDS or show NAME.</summary>
	public static void Run(string command) {
		string[] words = command.Split(' ');
		// The last word names the target, so a name with a space, such as "Main Camera", can't be
		// reached. click finds only objects active in the hierarchy, which keeps a hidden dialog's
		// buttons out, while show also finds inactive ones. The first match in creation order
		// wins.
		GameObject target = Host.objects.Find(o => o.name == words.Last() && (o.activeInHierarchy || words[0] == "show"));
		// key runs two frames, one with the key down and one with it up. wait turns seconds into
		// frames at 60 a second, rounded, so "wait 4.9" runs 294 frames and "wait 0.1" runs 6,
		// stopping early on quit.
		if (words[0] == "key")
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
		else if (words[0] == "wait")
			for (int frames = (int)Math.Round(double.Parse(words[1]) * 60); frames > 0 && !Host.quit; frames--)
				Host.Frame();
		else if (target == null)
			Console.WriteLine("no such object: " + words.Last());
		else if (words[0] == "click")
			Host.Tap(target.transform.position.x, target.transform.position.y);
		else if (words[0] == "show")
		{
			Transform t = target.transform;
			SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
			// Quaternion has no ToString here, so its four parts are printed one by one.
			Console.WriteLine(target.name + " active " + target.activeInHierarchy + " position " + t.position
				+ " rotation (" + t.rotation.x + ", " + t.rotation.y + ", " + t.rotation.z + ", " + t.rotation.w + ")"
				+ " scale " + t.localScale + " sprite " + (renderer == null ? "none" : renderer.sprite.name));
		}
	}

	static void Build(string scene) {
		// Each scene's camera sits at the middle of the default 800 x 480 screen and at z -10, so
		// taps are cast from z -10 toward +z and meet buttons at z 0.
		Add("Main Camera", null, 400, 240, -10).AddComponent<Camera>();
		if (scene == "MainMenu")
		{
			GameObject menu = Add("MainMenu", null, 0, 0, 0);
			menu.AddComponent<MainMenu>();
			menu.AddComponent<Mybutton>();
			GameObject buttons = Add("Buttons", null, 0, 0, 0);
			Button("PlayButton", buttons, 400, 300);
			Button("FeedbackButton", buttons, 250, 150);
			Button("MoreButton", buttons, 550, 150);
			GameObject dialog = Add("Dialog_exit", null, 0, 0, 0);
			dialog.SetActive(false);
			Button("Exit_Yes", dialog, 300, 60);
			Button("Exit_No", dialog, 500, 60);
		}
		else if (scene == "help")
			Add("help", null, 0, 0, 0).AddComponent<help>();
		else if (scene == "ModeSelection")
		{
			GameObject mode = Add("ModeSelection", null, 0, 0, 0);
			mode.AddComponent<ModeSelection>();
			mode.AddComponent<Mybutton>();
			Button("careerMode", null, 250, 240);
			Button("freeDriveMode", null, 550, 240);
			Button("back", null, 60, 420);
		}
		else if (scene == "LevelSelection")
		{
			Add("LevelSelection", null, 0, 0, 0).AddComponent<LevelSelection>();
			GameObject levels = Add("levels", null, 0, 0, 0);
			for (int i = 4; i <= 8; i++)
			{
				// Level buttons for i = 4 to 8 land at x = 150 * i - 500, that is 100, 250, 400,
				// 550 and 700. Each starts locked: its collider is off, so a tap's raycast passes
				// through it.
				GameObject level = Button(scenes[i], levels, 150 * i - 500, 240);
				level.GetComponent<BoxCollider>().enabled = false;
				level.GetComponent<SpriteRenderer>().sprite.name = "lock";
			}
			Button("backBtn", null, 60, 420);
		}
		else
			Level();
		// Wiring waits until the whole scene exists, since fields are matched by object name. The
		// scripts are copied to a list first because wiring an AudioSource field adds a component
		// while they are being walked.
		foreach (MonoBehaviour script in Host.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			Wire(script);
	}

	/// <summary>The road of every level: the car drives along +z into stop, then the barrier.</summary>
	static void Level() {
		// The car's box is 4 deep, so by Host.Near's half-sum test it meets the stop trigger once
		// its z passes 97.5 and the barrier once it passes 197.5.
		GameObject car = Add("car", null, -100, 0, 0);
		car.AddComponent<MoveForward>();
		car.AddComponent<CollisionDetection>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		for (int i = 1; i <= 8; i++)
			Add("wheel" + i, car, -100, 0, 0);
		Add("light", car, -100, 0, 2).SetActive(false);
		Add("camra_rotate", car, -100, 2, -5);
		GameObject buttons = Add("Buttons", null, 0, 0, 0);
		string[] controls = { "gar", "Break", "horn", "camra", "diper", "paused" };
		// Row i holds the screen x and y of controls[i]: gar at 700, 80 and Break at 100, 80.
		float[,] places = { { 700, 80 }, { 100, 80 }, { 400, 80 }, { 700, 400 }, { 550, 80 }, { 100, 400 } };
		for (int i = 0; i < controls.Length; i++)
			Button(controls[i], buttons, places[i, 0], places[i, 1]).AddComponent<MultiResGameObject>();
		Dialog("Dialog_paused", 240, "Pause_Resume", "Pause_Restart", "Pause_Main");
		Dialog("Dialog_TaskFialed", 160, "TaskFailed_Restart", "TaskFailed_Main");
		Dialog("Dialog_TaskComplete", 320, "TaskComplete_Restart", "TaskComplete_Main", "TaskComplete_Next");
		BoxCollider stop = Add("stop", null, -100, 0, 100).AddComponent<BoxCollider>();
		stop.size = new Vector3(10, 10, 1);
		stop.isTrigger = true;
		GameObject barrier = Add("polySurface1", null, -100, 0, 200);
		barrier.AddComponent<BarrierMove>();
		barrier.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
		Add("tyre", null, -120, 0, 10).AddComponent<TyreRotate>();
	}

	static void Dialog(string name, float y, params string[] buttons) {
		GameObject dialog = Add(name, null, 0, 0, 0);
		// The dialog is hidden while the scene is being built, so no "hidden" line is printed. Its
		// buttons count as inactive through their parent.
		dialog.SetActive(false);
		// Dialog buttons step right from x 250 by 150: 250, 400, 550.
		for (int i = 0; i < buttons.Length; i++)
			Button(buttons[i], dialog, 250 + 150 * i, y);
	}

	static GameObject Add(string name, GameObject parent, float x, float y, float z) {
		GameObject item = new GameObject(name);
		item.transform.parent = parent == null ? null : parent.transform;
		// Positions are absolute, since a parent adds no offset here. Children such as
		// camra_rotate at (-100, 2, -5) are placed where they should appear.
		item.transform.position = new Vector3(x, y, z);
		return item;
	}

	/// <summary>A tappable sprite: a 100 x 50 box on the screen plane.</summary>
	static GameObject Button(string name, GameObject parent, float x, float y) {
		GameObject button = Add(name, parent, x, y, 0);
		// A tap hits this button when it is within 50 units in x and 25 in y, half the box on each
		// side.
		button.AddComponent<BoxCollider>().size = new Vector3(100, 50, 1);
		button.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return button;
	}

	/// <summary>Sets each public field as the scene would: objects and children of the field's name,
	/// a blank clip named after it, a sound source on the script's own object.</summary>
	static void Wire(MonoBehaviour script) {
		// GetFields returns only public fields, static ones included. A field of none of the four
		// types is left as it was, and a GameObject field with no object of its name gets null.
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			GameObject named = Host.objects.Find(o => o.name == field.Name);
			// A GameObject[] field gets the children of the object of its name. An AudioClip field
			// gets a blank clip carrying the field's name, which is what the sound lines print.
			// Each AudioSource field adds one more source to the script's own object.
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, named);
			else if (field.FieldType == typeof(GameObject[]))
				field.SetValue(script, Host.objects.Where(o => o.transform.parent == named.transform).ToArray());
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(AudioSource))
				field.SetValue(script, script.gameObject.AddComponent<AudioSource>());
		}
	}
}
