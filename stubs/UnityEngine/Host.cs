// Stand-in for the Unity engine (UnityEngine): the host's part. It starts a fresh run, registers the
// scenes in build order, feeds input and runs frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double due;
		}

		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>A fresh run: no objects or scenes, PlayerPrefs empty, time, input and screen reset.</summary>
		public static void NewRun() {
			objects.Clear();
			scenes.Clear();
			routines.Clear();
			touching.Clear();
			PlayerPrefs.values.Clear();
			pending = -1;
			frame = 0;
			Time.now = 0;
			Time.timeScale = 1;
			Input.held = Input.wasHeld = false;
			Input.mouse = Vector3.zero;
			Input.keys.Clear();
			Input.touches.Clear();
			Screen.width = 800;
			Screen.height = 480;
		}

		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Load(int index) {
			Application.LoadLevel(index);
			LoadPending();
		}

		public static void Mouse(Vector3 position, bool held) {
			Input.mouse = position;
			Input.held = held;
		}

		public static void Key(KeyCode key) {
			Input.keys.Add(key);
		}

		/// <summary>As on a phone, the first touch also drives the mouse.</summary>
		public static void AddTouch(Vector2 position, TouchPhase phase) {
			Input.touches.Add(new Touch { position = position, phase = phase });
			if (Input.touches.Count == 1) Mouse(position, phase == TouchPhase.Began);
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void Frame() {
			frame++;
			// A fixed step of 1/60 s scaled by timeScale, whereas Unity measures the real time
			// between frames.
			Time.deltaTime = Time.timeScale / 60f;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			Contacts();
			foreach (MonoBehaviour b in behaviours)
				if (Live(b)) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner != null && (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)) routines.Remove(r);
				else if (r.frame < frame && Time.now >= r.due - 1e-6) Step(r);
			LoadPending();
			Input.wasHeld = Input.held;
			Input.keys.Clear();
			Input.touches.Clear();
		}

		internal static void Schedule(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Report(e);
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frame;
			r.due = Time.now + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>Calls a method by name, private ones too; false when the component has none.</summary>
		internal static bool Call(Component target, string method, params object[] args) {
			if (!methods.TryGetValue((target.GetType(), method), out MethodInfo m))
				methods[(target.GetType(), method)] = m = target.GetType().GetMethod(method, Flags);
			if (m == null) return false;
			try {
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			} catch (Exception e) {
				Report(e);
			}
			return true;
		}

		static void Report(Exception e) {
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}

		static bool Live(MonoBehaviour b) {
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		internal static List<BoxCollider> Colliders() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>Sends the contacts of each collider on an object with a Rigidbody that begin this frame.</summary>
		static void Contacts() {
			List<BoxCollider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (BoxCollider a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
				foreach (BoxCollider b in colliders) {
					if (a == b || now.Contains((b, a)) || !Physics.Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
					if (a.isTrigger || b.isTrigger) {
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					} else {
						// isKinematic is not checked here, whereas in Unity two solid colliders
						// report OnCollisionEnter only when one of them has a non-kinematic
						// Rigidbody.
						Send(a, "OnCollisionEnter", new Collision { collider = b, gameObject = b.gameObject });
						Send(b, "OnCollisionEnter", new Collision { collider = a, gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static void Send(Component to, string method, object arg) {
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, method, arg);
		}

		static void LoadPending() {
			if (pending < 0) return;
			foreach (GameObject o in objects.ToArray()) o.Remove();
			Application.loadedLevel = pending;
			Application.loadedLevelName = scenes[pending].Key;
			pending = -1;
			scenes[Application.loadedLevel].Value();
			Debug.Log("Loaded scene " + Application.loadedLevelName);
		}
	}
}
