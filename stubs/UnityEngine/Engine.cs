// A plain stand-in for the Unity engine: input, time, scenes, saved settings and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];	// (host) this frame's touches
		public static Vector3 mousePosition;
		public static bool mouseDown;	// (host) button 0 went down this frame
		public static KeyCode key;	// (host) the key held this frame

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode code) { return code == key; }	// the host holds a key for one frame
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application {
		public static string[] levels = new string[0];	// (host) the scene names in build order
		public static Action<int> build;	// (host) builds a scene's objects
		public static bool hasQuit;	// (host)
		public static RuntimePlatform platform;
		internal static int pending = -1;

		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return levels[loadedLevel]; } }

		public static void LoadLevel(string name) {
			LoadLevel(Array.IndexOf(levels, name));
		}

		public static void LoadLevel(int index) {
			Console.WriteLine("load level " + levels[index]);
			pending = index;
		}

		public static void Quit() {
			Console.WriteLine("quit");
			hasQuit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open url " + url);
		}
	}

	public static class PlayerPrefs {
		public static SortedDictionary<string, int> all = new SortedDictionary<string, int>();	// (host)

		public static int GetInt(string key) {
			int value;
			all.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) {
			all[key] = value;
		}
	}

	// (host) the frame loop: one frame is 1/60 s of real time.
	public static class Engine {
		internal static List<Object> doomed = new List<Object>();
		static List<Coroutine> routines = new List<Coroutine>();

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !Application.hasQuit; i--)
				Frame();
		}

		// A frame that loads a level runs the new scene's first frame too.
		public static void Frame() {
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Live<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
			foreach (MonoBehaviour b in live)
				if (!b.started) {
					b.started = true;
					IEnumerator start = b.Call("Start") as IEnumerator;
					if (start != null) b.StartCoroutine(start);
				}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started) b.Call("FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started) b.Call("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.owner.gameObject.activeInHierarchy) routines.Remove(c);
				else if (Time.time >= c.wake) Resume(c);
			foreach (Object o in doomed)
				o.destroyed = true;
			doomed.Clear();
			GameObject.all.RemoveAll(g => !g.alive);
			Input.touches = new Touch[0];
			Input.mouseDown = false;
			Input.key = KeyCode.None;
			if (Application.pending >= 0) {
				foreach (GameObject g in GameObject.all)
					g.destroyed = true;
				GameObject.all.Clear();
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				Application.build(Application.loadedLevel);
				Frame();
			}
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
		internal static void Resume(Coroutine c) {
			routines.Remove(c);
			if (!c.routine.MoveNext()) return;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wake = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(c);
		}

		// The components of type T on the objects active in the hierarchy.
		internal static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T) list.Add((T)c);
			return list;
		}
	}
}
