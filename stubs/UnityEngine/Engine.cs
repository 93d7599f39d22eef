// A stand-in for the game engine, which is not rebuilt here: only the members that the game's
// scripts, the example and the tests call. Nothing is drawn; Engine is the stand-in's own frame
// driver and level hook, not an engine member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.objects.Where (g => g.live).SelectMany (g => g.components).OfType<T> ().ToArray ();

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();

		public static void DontDestroyOnLoad (Object o)
		{
			var t = ((o as Component)?.gameObject ?? (GameObject)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		// Destroys at once: a game object with its children and components, or one component.
		public static void Destroy (Object o)
		{
			if (!o) return;
			// Here the object is gone before Destroy returns and only OnDestroy is called, unlike
			// Unity, which destroys at the end of the frame and calls OnDisable first.
			o.destroyed = true;
			if (o is GameObject g) {
				foreach (Transform child in g.transform) Destroy (child.gameObject);
				foreach (var c in g.components.ToArray ()) Destroy (c);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
				if (c is MonoBehaviour b) Engine.Call (b, "OnDestroy");
			}
		}

		public static void DestroyImmediate (Object o) => Destroy (o);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent;
		readonly List<Transform> children = new List<Transform> ();

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public IEnumerator GetEnumerator () => children.Where (c => c).ToList ().GetEnumerator ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		internal bool live => this && activeSelf && (transform.parent == null || transform.parent.gameObject.live);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour b) Engine.behaviours.Add (b);
			Engine.Wake ();
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value)
		{
			// Activating or deactivating calls no OnEnable or OnDisable in this stub, unlike
			// Unity.
			activeSelf = value;
			Engine.Wake ();
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.live && g.name == name);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal bool live => this && gameObject.live;

		public void StartCoroutine (IEnumerator routine) => Engine.Start (this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		// Nothing streams here: every level is on disk.
		public static float GetStreamProgressForLevel (int level) => 1;

		public static void LoadLevel (int level)
		{
			foreach (var g in Engine.objects.ToArray ())
				if (g.transform.parent == null && !g.kept) Object.Destroy (g);
			Engine.objects.RemoveAll (g => !g);
			Engine.behaviours.RemoveAll (b => !b);
			loadedLevel = level;
			Engine.LevelBuilder?.Invoke (level);
		}
	}

	public static class Engine
	{
		// Builds a level's objects, as its scene file would; the host registers it.
		public static Action<int> LevelBuilder;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static int frames;
		public static int Coroutines => routines.Count;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float at;
		}

		// One frame: Start for behaviours not yet started, Update for each live one in the order
		// they were added, then the coroutines that are due.
		public static void Frame (float seconds)
		{
			frames++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToArray ())
				if (!b.started && b.live) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (var b in behaviours.ToArray ())
				if (b.started && b.live) Call (b, "Update");
			// Coroutines end here only when their owner is destroyed, unlike Unity, which also
			// stops them when the owner's game object is deactivated.
			foreach (var r in routines.ToArray ())
				if (!r.owner || r.frame < frames && Time.time >= r.at + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0) && !Step (r))
					routines.Remove (r);
		}

		internal static void Wake ()
		{
			foreach (var b in behaviours.ToArray ())
				if (!b.awoken && b.live) {
					b.awoken = true;
					Call (b, "Awake");
				}
		}

		internal static void Start (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			if (Step (r)) routines.Add (r);
		}

		static bool Step (Routine r)
		{
			r.frame = frames;
			r.at = Time.time;
			bool more = false;
			Safe (r.owner.GetType ().Name + " coroutine", () => more = r.steps.MoveNext ());
			return more;
		}

		internal static void Call (MonoBehaviour b, string method) =>
			Safe (b.GetType ().Name + "." + method, () => b.GetType ()
				.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, null));

		// As in the engine's console, an exception is logged and the frame goes on.
		static void Safe (string where, Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				e = e.InnerException ?? e;
				Console.Error.WriteLine ($"{where}: {e.GetType ().Name}: {e.Message}");
			}
		}
	}
}
