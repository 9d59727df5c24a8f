// Not an engine type: the stand-in's frame loop, pointer, keys, contacts and scene-loading hook,
// which a host drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Runner
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();
		public static readonly List<string> log = new List<string> ();
		public static string[] scenes = new string[0];
		// Builds the objects of scene N when it is loaded.
		public static Action<int> build;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int level = -1, pending = -1;
		public static Collider pointer;
		public static bool mouseDown;
		public static KeyCode keyUp;
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static float now;
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool invoke;
			public float at;
			public int frame;
		}

		public static void Reset ()
		{
			objects.Clear ();
			prefs.Clear ();
			log.Clear ();
			routines.Clear ();
			Time.timeScale = 1;
			level = pending = -1;
			pointer = null;
		}

		public static void Log (string line)
		{
			log.Add (line);
		}

		// The pointer goes over the object and the mouse button is down for the next frame; an
		// enabled Button on it is clicked, as the UI event system does.
		public static void Click (GameObject target)
		{
			pointer = target.GetComponent<Collider> ();
			mouseDown = true;
			var button = target.GetComponent<Button> ();
			if (button && button.enabled)
			{
				button.onClick.Invoke ();
			}
		}

		// A contact: the scripts of target get it whether they are enabled or not, as in Unity.
		public static void Touch (GameObject target, Collider other)
		{
			foreach (var script in target.GetComponents<MonoBehaviour> ())
			{
				Call (script, "OnControllerColliderHit", new ControllerColliderHit { collider = other });
				Call (script, "OnTriggerEnter", other);
			}
		}

		// One frame: Awake, Start, Update, then coroutines and Invoke; a load asked for during the
		// frame happens at its end. Returns whether a scene was loaded.
		public static bool Frame ()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			var scripts = objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var s in scripts.Where (s => !s.awoken && s.gameObject.activeInHierarchy))
			{
				s.awoken = true;
				Call (s, "Awake");
			}
			foreach (var s in scripts.Where (s => !s.started && s.enabled && s.gameObject.activeInHierarchy))
			{
				s.started = true;
				Call (s, "Start");
			}
			foreach (var s in scripts.Where (s => s.started && s.enabled && s.gameObject.activeInHierarchy))
			{
				Call (s, "Update");
			}
			foreach (var r in routines.ToList ())
			{
				if (routines.Contains (r) && r.frame < frame && now + 0.0001f >= r.at && !Resume (r))
				{
					routines.Remove (r);
				}
			}
			mouseDown = false;
			keyUp = KeyCode.None;
			if (pending < 0)
			{
				return false;
			}
			level = pending;
			pending = -1;
			objects.Clear ();
			routines.Clear ();
			pointer = null;
			build (level);
			return true;
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body, bool invoke)
		{
			var r = new Routine { owner = owner, body = body, invoke = invoke };
			if (Resume (r))
			{
				routines.Add (r);
			}
		}

		// Runs the routine to its next yield; WaitForSeconds counts scaled time.
		static bool Resume (Routine r)
		{
			if (!r.body.MoveNext ())
			{
				return false;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.at = now + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			return true;
		}

		public static MethodInfo Method (object target, string name, int count)
		{
			var key = (target.GetType (), name, count);
			if (!methods.TryGetValue (key, out var method))
			{
				methods[key] = method = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
			}
			return method;
		}

		// Calls the method if the script has it; an exception is logged and play goes on, as in Unity.
		public static bool Call (object target, string name, params object[] args)
		{
			var method = Method (target, name, args.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke (target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}
	}
}
