// The example host: does Unity's part for the scripts of src/ (build settings, scenes built in
// code, the frame loop, pointer and keys) and runs them from commands read a line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	static readonly string[] scenes = { "MainMenu", "Intro", "LevelSelection" };
	// Fields that mean the same object share it.
	static readonly Dictionary<string, string> aliases = ("joyStic1=joyStick1 joyStic2=joyStick2 joyStick=joyStick1 " +
		"carConverButton=carBtn robootConvertButton=robootBtn carControls=carcontrol carControles=carcontrol " +
		"truckControles=truckControlls whiteRobot=whiteRoboot Roboot=whiteRoboot target=whiteRoboot yellowRobot=yellowRoboot " +
		"Car=whiteCar limocarcamera=Whitelimocarcamera destination1=des1 destination2=des2 destination3=truckDes " +
		"destination4=truckDes cam=mainCam rebootcamera=mainCam timeTM=timegame buttonPaused=pause btn_Paused=pause " +
		"missionTextMesh=mission audioSource=Missions").Split (' ').Select (p => p.Split ('='))
		.ToDictionary (p => p[0], p => p[1], StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Objects of the current scene made through Get, keyed by resolved name without regard to
	/// case; Build clears it with each load, so only objects made since then are found.
	/// </summary>
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject> (StringComparer.OrdinalIgnoreCase);
	readonly List<string> said = new List<string> ();
	/// <summary>
	/// Snapshot that Run compares against; Build retakes it once a scene is built, so a load
	/// reports the scene and later changes instead of every new object.
	/// </summary>
	Dictionary<string, string> before;
	/// <summary>
	/// Output of the load of scene 2 that the constructor runs, kept for the caller to print or
	/// check first.
	/// </summary>
	public readonly string started;

	public static void Main (string[] args)
	{
		var host = new Host (args.Contains ("--android"));
		Console.Write (host.started);
		for (string line; (line = Console.ReadLine ()) != null;)
		{
			Console.Write (host.Run (line));
		}
	}

	public Host (bool android = false)
	{
		// Runner's state is static and shared by every host, so each host clears objects,
		// PlayerPrefs, log, routines and timeScale first; PlayerPrefs set before this are lost.
		Runner.Reset ();
		Runner.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Three named scenes, then level1 to level15, 18 in all, so level n is scene n + 2: level3
		// is scene 5.
		Runner.scenes = scenes.Concat (Enumerable.Range (1, 15).Select (n => "level" + n)).ToArray ();
		Runner.build = Build;
		// Runner.Frame calls Build when it performs a load; this load makes every host start in
		// the level selection.
		started = Run ("load 2");
	}

	// Any object of the scene by name, shown or hidden.
	public GameObject this[string name]
	{
		// An alias is resolved first, so joyStic1 finds joyStick1; an unknown name gives null.
		get { return named.GetValueOrDefault (aliases.GetValueOrDefault (name, name)); }
	}

	// Runs one command and says what it changed.
	public string Run (string line)
	{
		// A blank line has no words, so Do is skipped and the error "" prints one empty line.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		said.Clear ();
		Runner.log.Clear ();
		before = State ();
		// Do gives null on success, otherwise the message printed in place of any changes.
		string error = words.Length == 0 ? "" : Do (words);
		if (error != null)
		{
			return error + "\n";
		}
		var after = State ();
		// The union of keys also covers objects made or removed by a load; a removed key reads
		// "deleted". Shown or hidden objects print as "+name" or "-name", other keys as "key
		// value", such as "timeScale 0".
		foreach (var key in before.Keys.Union (after.Keys))
		{
			string value = after.GetValueOrDefault (key, "deleted");
			if (before.GetValueOrDefault (key) != value)
			{
				said.Add (value == "+" || value == "-" ? value + key : key + " " + value);
			}
		}
		// Equal log lines merge in order of first appearance with a count: three "(sound) clip on
		// Missions" lines print once with " (x3)".
		said.AddRange (Runner.log.GroupBy (l => l).Select (g => g.Count () > 1 ? g.Key + " (x" + g.Count () + ")" : g.Key));
		return string.Concat (said.Select (l => l + "\n"));
	}

	string Do (string[] w)
	{
		var a = w.Length > 1 ? this[w[1]] : null;
		// Click and touch act only on objects active in the hierarchy, so a hidden object, or one
		// under a hidden parent, counts as missing.
		if (a && !a.activeInHierarchy)
		{
			a = null;
		}
		// The key joins the command with its word count, so "load 2" matches load2 and a wrong
		// number of words is an unknown command.
		switch (w[0] + w.Length)
		{
		case "load2":
			if (!int.TryParse (w[1], out int index) || index < 0 || index >= Runner.scenes.Length)
			{
				return "no scene " + w[1];
			}
			// LoadLevel only records the index; the frame performs the load, and Frames adds the
			// frame the new scene starts in.
			Application.LoadLevel (index);
			Frames (1);
			return null;
		case "wait2":
			if (!float.TryParse (w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				return "not a number of seconds: " + w[1];
			}
			// Seconds become frames of Runner.step, rounded: 0.2 gives 10, 0.02 gives 1, 0.01
			// gives none. Each frame advances time by step times timeScale, so at timeScale 0
			// waiting passes no time.
			Frames ((int)Math.Round (seconds / Runner.step));
			return null;
		case "click2":
			if (!a)
			{
				return "no active object " + w[1];
			}
			// Click points the pointer at the object's collider and holds the mouse button for the
			// coming frame, so Update can see the press; an enabled Button fires at once.
			Runner.Click (a);
			Frames (1);
			return null;
		case "key2":
			if (w[1] != "escape")
			{
				return "no key " + w[1];
			}
			// Runner clears keyUp at the end of the frame, so the key is up for exactly one frame.
			Runner.keyUp = KeyCode.Escape;
			Frames (1);
			return null;
		case "touch3":
			var b = this[w[2]];
			if (!a || !b || !b.activeInHierarchy || !b.GetComponent<Collider> ())
			{
				return "no contact between " + w[1] + " and " + w[2];
			}
			Runner.Touch (a, b.GetComponent<Collider> ());
			Frames (1);
			return null;
		case "call2":
		case "call3":
			return Call (w[1].Split ('.'), w.Skip (2).ToArray ());
		}
		return "unknown command: " + string.Join (" ", w);
	}

	// A call that another script or a UI event makes: Type.Method [arg].
	string Call (string[] name, string[] args)
	{
		// The first script of that type name on any object, shown or hidden, enabled or not.
		var script = Runner.objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).FirstOrDefault (s => s.GetType ().Name == name[0]);
		var method = script && name.Length == 2 ? Runner.Method (script, name[1], args.Length) : null;
		if (method == null)
		{
			return "no method " + string.Join (".", name) + " with " + args.Length + " argument(s) in this scene";
		}
		try
		{
			// Each argument string is converted to its parameter type, so "3" becomes the int 3; a
			// failed conversion lands in the catch, while an exception inside the method is logged
			// by Runner.Call.
			Runner.Call (script, name[1], method.GetParameters ().Select ((p, i) => Convert.ChangeType (args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
		}
		catch (SystemException)
		{
			return "not an argument of " + name[1] + ": " + args[0];
		}
		Frames (1);
		return null;
	}

	// A scene loaded during a frame starts in the frame after it.
	void Frames (int count)
	{
		// The extra frame after a load is not counted: wait 1 across a load runs 51 frames.
		for (int i = 0; i < count; i++)
		{
			if (Runner.Frame ())
			{
				Runner.Frame ();
			}
		}
	}

	// What the host prints changes of: objects shown, texts, behaviours enabled, PlayerPrefs, timeScale.
	Dictionary<string, string> State ()
	{
		var state = new Dictionary<string, string> ();
		foreach (var o in Runner.objects)
		{
			// activeSelf, not activeInHierarchy: hiding a parent reports only the parent. Objects
			// sharing a name share keys, and the later one wins.
			state[o.name] = o.activeSelf ? "+" : "-";
			foreach (var text in o.GetComponents<TextMesh> ())
			{
				// Newlines are escaped so each change prints on one line.
				state[o.name + " text"] = "\"" + text.text.Replace ("\n", "\\n") + "\"";
			}
			foreach (var behaviour in o.GetComponents<Behaviour> ())
			{
				state[o.name + "." + behaviour.GetType ().Name] = behaviour.enabled ? "on" : "off";
			}
		}
		foreach (var pref in Runner.prefs)
		{
			state["PlayerPrefs " + pref.Key] = pref.Value.ToString ();
		}
		state["timeScale"] = Time.timeScale.ToString (CultureInfo.InvariantCulture);
		return state;
	}

	void Build (int level)
	{
		said.Add ("scene " + level + " (" + Runner.scenes[level] + ") loaded");
		named.Clear ();
		// Scenes 0 and 1 get no objects; scene 2 is the level selection and 3 to 17 are levels.
		if (level == 2)
		{
			BuildLevelSelection ();
		}
		else if (level > 2)
		{
			BuildLevel (level);
		}
		else
		{
			said.Add ("scene " + level + " holds no script of this project");
		}
		before = State ();
	}

	void BuildLevelSelection ()
	{
		Get ("MainCamera", typeof (Camera)).tag = "MainCamera";
		var selection = Get ("LevelSelection", typeof (LevelSelection), typeof (AudioSource)).GetComponent<LevelSelection> ();
		selection.levels = new GameObject[15];
		for (int n = 1; n <= 15; n++)
		{
			// A copy per pass, so each listener gets its own level and not 16, the value n has
			// after the loop.
			int level = n;
			selection.levels[n - 1] = Get ("level" + n, typeof (BoxCollider));
			Button ("level" + n, () => selection.button (level)).enabled = false;
			// lockN hangs under levelN and leaves the hierarchy with it.
			Get ("lock" + n).transform.parent = selection.levels[n - 1].transform;
		}
		Button ("backBtn", selection.backbuttton);
		Wire ("loading");
	}

	void BuildLevel (int level)
	{
		// Scenes 4, 9 and 14 are truck levels: their truck objects show from the start and Level2
		// starts disabled; elsewhere those objects start hidden and Level2 enabled.
		bool truck = level == 4 || level == 9 || level == 14;
		var mainCam = Get ("mainCam", typeof (Camera), typeof (TimeController), typeof (GameDialogs), typeof (CameraFollow));
		mainCam.tag = "MainCamera";
		mainCam.GetComponent<TimeController> ().enabled = false;
		Get ("LevelStart", typeof (LevelStart));
		Get ("Missions", typeof (Missions));
		Get ("TargetPod", typeof (TargetPod));
		// FindWithTag gives the first active object tagged Player, so whichever robot is shown is
		// the one found.
		Get ("whiteRoboot", typeof (robotLoading)).tag = "Player";
		Get ("yellowRoboot", typeof (robotLoading)).tag = "Player";
		for (int i = 0; i < 4; i++)
		{
			Get ("yellowPart" + i).transform.parent = this["yellowRoboot"].transform;
		}
		Get ("loadedTruck", typeof (Level2)).GetComponent<Level2> ().enabled = !truck;
		foreach (var name in "pause LSB settings cartilt carsteer carbutton camera fixCrane diggerIcon SaltSpaghetti des1Cube des2Cube truckDes".Split (' '))
		{
			Get (name, typeof (BoxCollider));
		}
		this["pause"].tag = "pause";
		// The collider starts disabled, so Physics.Raycast misses pause until a script enables it.
		this["pause"].GetComponent<Collider> ().enabled = false;
		this["diggerIcon"].tag = "digger";
		this["SaltSpaghetti"].tag = "SaltSpaghetti";
		// Children leave the hierarchy with their parents: des2Cube cannot be touched while des2
		// is hidden, and pause is found by the path "controllers/pause".
		foreach (var pair in new[] { "pause controllers", "LSB MD", "des1Cube des1", "des2Cube des2" }.Select (p => p.Split (' ')))
		{
			this[pair[0]].transform.parent = Get (pair[1]).transform;
		}
		foreach (var name in new[] { "gas", "brake", "handbrake", "right", "left" })
		{
			Get (name, typeof (Image)).GetComponent<Image> ().enabled = false;
		}
		Get ("whiteCar", typeof (Rigidbody)).GetComponent<Rigidbody> ().isKinematic = true;
		Get ("yellowCar", typeof (Rigidbody)).GetComponent<Rigidbody> ().isKinematic = true;
		Get ("carcamera", typeof (RCCCarCamera)).GetComponent<RCCCarCamera> ().enabled = false;
		Get ("fixAnim", typeof (Animation));
		// TargetPod stays at the origin, so a direction toward one of these equals its position,
		// and the three can be told apart.
		this["des1"].transform.position = new Vector3 (10, 0, 0);
		this["des2"].transform.position = new Vector3 (0, 0, 10);
		this["truckDes"].transform.position = new Vector3 (-10, 0, 0);
		var dialogs = mainCam.GetComponent<GameDialogs> ();
		var time = mainCam.GetComponent<TimeController> ();
		Button ("Btn_Next", dialogs.Btn_Next);
		Button ("Btn_Restart", dialogs.Btn_Restart);
		Button ("Btn_Main", dialogs.Btn_Main);
		Button ("Btn_Resume", dialogs.Btn_Resume);
		Button ("carBtn", time.carConvertion);
		Button ("robootBtn", time.robootConvertion);
		Wire ("MD Loading timegame cash mission success failed timesup gameover paused allBG robootBtn joyStick2 " +
			"carcontrol cartilt carsteer carbutton tempWhiteLimo tempYellow des2 pizzaboy controls carCam " +
			"Whitelimocarcamera yellowlimocarcamera whiteCar yellowCar rpm kkmh" +
			(truck ? "" : " truckControlls truckDes loadedTruck loadedTruckCam"));
	}

	GameObject Get (string name, params Type[] parts)
	{
		name = aliases.GetValueOrDefault (name, name);
		if (!named.TryGetValue (name, out var o))
		{
			named[name] = o = new GameObject (name);
		}
		foreach (var part in parts)
		{
			// A component of that type or a derived one counts as present, so a BoxCollider
			// satisfies Collider.
			if (!o.GetComponent (part))
			{
				o.AddComponent (part);
			}
		}
		return o;
	}

	Button Button (string name, Action onClick)
	{
		var button = Get (name, typeof (Button)).GetComponent<Button> ();
		// Listeners add up: calling Button twice for one name makes a click run both.
		button.onClick.AddListener (onClick);
		return button;
	}

	// Points every script field at the object of its name (made if none has it yet), then hides
	// the objects that the scene starts without.
	void Wire (string hidden)
	{
		// ToList takes the objects before wiring, since Get adds to Runner.objects inside the
		// loop; objects made here are not wired themselves.
		foreach (var script in Runner.objects.ToList ().SelectMany (o => o.GetComponents<MonoBehaviour> ()))
		{
			// Only public instance fields still null, so values set earlier, such as the levels
			// array, stay.
			foreach (var field in script.GetType ().GetFields ().Where (f => !f.IsStatic && f.GetValue (script) == null))
			{
				if (field.FieldType == typeof (GameObject))
				{
					field.SetValue (script, Get (field.Name));
				}
				else if (typeof (Component).IsAssignableFrom (field.FieldType))
				{
					field.SetValue (script, Get (field.Name, field.FieldType).GetComponent (field.FieldType));
				}
				else if (field.FieldType == typeof (AudioClip))
				{
					field.SetValue (script, new AudioClip { name = field.Name });
				}
			}
		}
		foreach (var name in hidden.Split (' '))
		{
			// Each name must be an object made by Get by now, or the indexer gives null.
			this[name].SetActive (false);
		}
	}
}
