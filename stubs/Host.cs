// Stand-in for what only the Unity engine does as the host: the loaded scene, the frame loop that sends the
// scripts' messages by name, coroutines in game time, the light physics, scene loads through the example's
// builders, and the player's input (taps, presses, the headset trigger and magnet, the microphone level).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The builders of the scenes, by the names the scripts load.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string pendingLoad;
		/// <summary>How many scenes have been loaded.</summary>
		public static int loads { get; private set; }
		static float clock;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Queue<Action> input = new Queue<Action>();
		static bool held;
		internal static bool magnetHeld, triggered;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; }

		/// <summary>A clean engine: no scene, no saved prefs or reports, time running, a seeded Random.</summary>
		public static void Reset(int seed)
		{
			scene.Clear(); destroyed.Clear(); routines.Clear(); touching.Clear(); input.Clear();
			pendingLoad = null; held = magnetHeld = triggered = false;
			Time.timeScale = 1;
			Microphone.level = 0;
			PlayerPrefs.DeleteAll();
			Social.achievements.Clear(); Social.scores.Clear();
			AdsManager.showing.Clear();
			Random.InitState(seed);
		}

		/// <summary>Takes a built object out of the scene, as a prefab: never found, never run, only copied.</summary>
		public static GameObject Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		public static void Tap() { input.Enqueue(() => Touch(TouchPhase.Began, true)); input.Enqueue(() => Touch(TouchPhase.Ended, false)); }
		public static void Press() { input.Enqueue(() => { held = true; Touch(TouchPhase.Began, true); }); }
		public static void Release() { input.Enqueue(() => { held = false; Touch(TouchPhase.Ended, false); }); }
		public static void Trigger() { input.Enqueue(() => triggered = true); }
		public static void Shout(float level) { Microphone.level = level; }

		/// <summary>kind: down, up or click.</summary>
		public static void Magnet(string kind)
		{
			input.Enqueue(() =>
			{
				if (kind != "click") magnetHeld = kind == "down";
				foreach (CardboardManager m in All<CardboardManager>()) m.Raise(kind);
			});
		}

		/// <summary>How many frames the queued input still needs.</summary>
		public static int pendingInput { get { return input.Count; } }

		static void Touch(TouchPhase phase, bool down)
		{
			Input.mouseDown = down;
			Input.touches.Add(new Touch { phase = phase });
		}

		/// <summary>Loads a scene now, as the engine does at start.</summary>
		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Console.WriteLine("error: scene '" + name + "' couldn't be loaded"); return; }
			scene.Clear(); routines.Clear(); touching.Clear(); GUILayout.labels.Clear();
			Application.loadedLevelName = name;
			loads++;
			Time.timeSinceLevelLoad = 0;
			build();
		}

		/// <summary>One frame: input, Start, the UI's events (a click), FixedUpdate and physics, Update, coroutines,
		/// OnGUI, destroys and loads.</summary>
		public static void Frame(Action events = null)
		{
			if (input.Count > 0) input.Dequeue()();
			else if (held) Touch(TouchPhase.Stationary, false);
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			clock += Time.deltaTime;

			foreach (MonoBehaviour mb in Scripts())
				if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
			if (events != null) events();
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour mb in Scripts()) if (mb.started) Call(mb, "FixedUpdate", null);
				Physics();
			}
			foreach (MonoBehaviour mb in Scripts()) if (mb.started) Call(mb, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (clock >= r.resumeAt && routines.Contains(r)) Step(r);
			GUILayout.labels.Clear();
			foreach (MonoBehaviour mb in Scripts()) if (mb.started) Call(mb, "OnGUI", null);

			foreach (GameObject go in destroyed) Remove(go);
			destroyed.Clear();
			if (pendingLoad != null) { string name = pendingLoad; pendingLoad = null; Load(name); }
			Input.mouseDown = false;
			Input.touches.Clear();
			triggered = false;
		}

		static void Remove(GameObject go)
		{
			scene.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform child in go.transform) Remove(child.gameObject);
		}

		internal static List<T> All<T>() where T : Component
		{
			List<T> all = new List<T>();
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (c is T) all.Add((T)c);
			return all;
		}

		/// <summary>The enabled scripts on active objects, checked again as each one is called.</summary>
		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (MonoBehaviour mb in All<MonoBehaviour>())
				if (mb.enabled && mb.gameObject.activeInHierarchy) yield return mb;
		}

		/// <summary>Calls the named method, public or private, declared on the script's class or a base class.
		/// An exception is printed, as the engine's console logs it, and the frame goes on.</summary>
		static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m;
			if (!methods.TryGetValue((mb.GetType(), name), out m))
			{
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(mb.GetType(), name)] = m;
			}
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException); }
			return true;
		}

		/// <summary>Sends a message to every script of the object; false when none has it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Call((MonoBehaviour)c, name, arg)) received = true;
			return received;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds waits in scaled game time, anything else a frame.</summary>
		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Console.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = clock + (wait != null ? wait.seconds : 0.0001f);
		}

		/// <summary>Gravity and velocity for bodies that are not kinematic, then a message for each pair of colliders
		/// that begins to overlap where at least one side belongs to a Rigidbody or CharacterController.</summary>
		static void Physics()
		{
			const float step = 0.02f;
			foreach (Rigidbody rb in All<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity.y -= 9.81f * step;
				rb.position = rb.position + rb.velocity * step;
			}
			List<Collider> colliders = All<Collider>().FindAll(c => c.enabled);
			List<GameObject> bodies = colliders.ConvertAll(Body);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					if (!Overlap(a, b)) { touching.Remove((a, b)); continue; }
					if (!touching.Add((a, b))) continue;
					if (a.isTrigger || b.isTrigger) { Send(a.gameObject, "OnTriggerEnter", b); Send(b.gameObject, "OnTriggerEnter", a); }
					else { Send(a.gameObject, "OnCollisionEnter", new Collision(b)); Send(b.gameObject, "OnCollisionEnter", new Collision(a)); }
				}
		}

		static GameObject Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<Rigidbody>() != null || t.gameObject.GetComponent<CharacterController>() != null) return t.gameObject;
			return null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}
}
