// Stand-in for the Unity engine API that src/ calls: plain objects in memory, no rendering or
// physics. Only the members that the scripts and the example host use. The frame loop is Runner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static implicit operator bool (Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Runner.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only the flag changes here; Unity also sends OnEnable and OnDisable at once, and
			// this stub leaves Awake of newly active scripts to the next Runner.Frame.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		// A path such as "controllers/pause" names the object and its parents; active objects only.
		public static GameObject Find (string name)
		{
			return Runner.objects.FirstOrDefault (o => o.activeInHierarchy && ("/" + Path (o)).EndsWith ("/" + name));
		}

		static string Path (GameObject o)
		{
			return (o.transform.parent ? Path (o.transform.parent.gameObject) + "/" : "") + o.name;
		}

		public static GameObject FindWithTag (string tag)
		{
			return Runner.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}

		// Calls the method on every script of this object and of its parents.
		public void SendMessageUpwards (string methodName)
		{
			bool received = false;
			for (var t = transform; t; t = t.parent)
			{
				foreach (var script in t.gameObject.GetComponents<MonoBehaviour> ())
				{
					received |= Runner.Call (script, methodName);
				}
			}
			if (!received)
			{
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		Transform up;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get { return up; }
			set
			{
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void LookAt (Transform target)
		{
			rotation = new Quaternion (target.position - position);
		}
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	// Holds only the direction that LookAt turned the object to.
	public record struct Quaternion (Vector3 forward);

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Runner.StartRoutine (this, routine, false);
		}

		public void StartCoroutine (string methodName)
		{
			var method = Runner.Method (this, methodName, 0);
			if (method == null)
			{
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return;
			}
			StartCoroutine ((IEnumerator)method.Invoke (this, null));
		}

		// Invoke calls are not coroutines and outlive StopAllCoroutines.
		public void StopAllCoroutines ()
		{
			Runner.routines.RemoveAll (r => r.owner == this && !r.invoke);
		}

		public void Invoke (string methodName, float time)
		{
			Runner.StartRoutine (this, Later (methodName, time), true);
		}

		public void CancelInvoke ()
		{
			Runner.routines.RemoveAll (r => r.owner == this && r.invoke);
		}

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Runner.Call (this, methodName);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Application
	{
		public static int loadedLevel { get { return Runner.level; } }
		public static RuntimePlatform platform { get { return Runner.platform; } }

		// The scene is loaded at the end of the frame.
		public static void LoadLevel (int index)
		{
			Runner.pending = index;
		}

		public static void LoadLevelAsync (string levelName)
		{
			// Returns nothing and loads at the end of the frame like LoadLevel; Unity's returns an
			// AsyncOperation.
			LoadLevel (Array.IndexOf (Runner.scenes, levelName));
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && Runner.mouseDown;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return Runner.keyUp == key;
		}
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The ray hits the collider the pointer is over, if it is enabled on an active object.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = Runner.pointer };
			return hit.collider && hit.collider.enabled && hit.collider.gameObject.activeInHierarchy;
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { var o = GameObject.FindWithTag ("MainCamera"); return o ? o.GetComponent<Camera> () : null; }
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			// The position is ignored and the ray is empty; Physics.Raycast here hits
			// Runner.pointer, unlike Unity, which casts from the screen point.
			return new Ray ();
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			Runner.Log ("(sound) " + clip.name + " on " + name);
		}
	}

	public class Animation : Behaviour
	{
		public void Play ()
		{
			Runner.Log ("(animation) " + name + " plays");
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key)
		{
			return Runner.prefs.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Runner.prefs[key] = value;
		}

		public static void DeleteAll ()
		{
			Runner.prefs.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Runner.Log (message.ToString ());
		}

		public static void LogError (object message)
		{
			Runner.Log ("error: " + message);
		}
	}

	// The Java side only records the calls made to it.
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject (string className)
		{
			this.className = className;
		}

		public void Call (string methodName, params object[] args)
		{
			Runner.Log ("(android) " + className + "." + methodName + " called");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }

		public T CallStatic<T> (string methodName, params object[] args) where T : AndroidJavaObject
		{
			// No Java method runs: it returns a new object of the same class name, where Unity
			// calls the static Java method and returns its result.
			return (T)new AndroidJavaObject (className);
		}
	}
}
