// The host: does Unity's part. It loads the scenes of Scenes.cs, starting with MainMenu on Android,
// and plays the commands typed on stdin, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main() {
		// Set before the first scene is built, so any script that reads Application.platform in
		// Awake or Start already sees Android.
		Application.platform = RuntimePlatform.Android;
		Scenes.Install();
		Application.LoadLevel(0);
		// LoadLevel only marks the level as pending. This frame builds MainMenu and, through the
		// recursion in Frame, runs that scene's first frame, so its Awake and Start calls happen
		// before any command is read.
		Engine.Frame();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			try {
				Run(line);
			} catch (Exception e) {
				// Script methods are invoked through reflection, so their exceptions arrive
				// wrapped, and the inner one carries the script's own message. A malformed
				// command, such as tap with no coordinates, also lands here, and the loop goes on.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line has no words and falls to the default case, which prints the command list.
		switch (w.Length == 0 ? "" : w[0]) {
		// Two frames. The first sees the touch begin and mouse button 0 go down. The second sees
		// only the touch end, because Frame clears touches and mouseDown at its end.
		case "tap":
			Vector2 p = new Vector2(Number(w[1]), Number(w[2]));
			Input.mousePosition = p;
			Input.mouseDown = true;
			Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Began } };
			Engine.Frame();
			Input.touches = new[] { new Touch { position = p, phase = TouchPhase.Ended } };
			Engine.Frame();
			break;
		case "key":
			// Only KeyCode names parse, so any other key name throws. The key is cleared after
			// this one frame.
			Input.key = Enum.Parse<KeyCode>(w[1]);
			Engine.Frame();
			break;
		case "wait":
			// Runs round(S × 60) frames, so wait 0.5 runs 30. Each frame advances Time.time by
			// timeScale/60, so with timeScale 0 no scaled time passes.
			Engine.Run(Number(w[1]));
			break;
		case "move":
			// No frame runs here, so scripts and the physics step see the new position only at the
			// next tap, key or wait.
			Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
			break;
		case "send":
			// The optional third name is looked up as well and passed as the argument to a method
			// that takes one.
			Find(w[1]).SendMessage(w[2], w.Length > 3 ? Find(w[3]) : null);
			break;
		case "show":
			if (w.Length > 1) Show(Find(w[1]));
			else Show();
			break;
		default:
			Console.WriteLine("commands: tap X Y, key NAME, wait S, move NAME X Y Z, send NAME METHOD [OTHER], show [NAME]");
			break;
		}
	}

	// The first object of that name that is active in the hierarchy, else the first inactive one.
	public static GameObject Find(string name) {
		return GameObject.Find(name) ?? GameObject.all.Find(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static void Show() {
		// Floats print with at most three decimals, so 1/60 shows as 0.017.
		Console.WriteLine("scene " + Application.loadedLevelName + " time " + Text(Time.time) + " timeScale " + Text(Time.timeScale));
		foreach (var pref in PlayerPrefs.all)
			Console.WriteLine("  " + pref.Key + "=" + pref.Value);
	}

	static void Show(GameObject g) {
		Console.WriteLine(g.name + " active " + g.active + " position " + g.transform.position + " rotation " + g.transform.rotation.eulerAngles);
		// Each component gets at most one line, from the first type it matches. The Transform and
		// any unlisted type match nothing and print nothing.
		foreach (Component c in g.components) {
			if (c is GUITexture) {
				Rect r = ((GUITexture)c).screenRect;
				Console.WriteLine("  texture " + Text(((GUITexture)c).texture) + " rect " + Text(r.x) + " " + Text(r.y) + " " + Text(r.width) + " " + Text(r.height));
			} else if (c is GUIText)
				Console.WriteLine("  text " + ((GUIText)c).text);
			else if (c is AudioSource)
				Console.WriteLine("  audio " + (((AudioSource)c).isPlaying ? "playing" : "stopped"));
			else if (c is Animation)
				Console.WriteLine("  animation " + (((Animation)c).playing ?? "stopped"));
			else if (c is Rigidbody)
				Console.WriteLine("  velocity " + ((Rigidbody)c).velocity + " drag " + Text(((Rigidbody)c).drag));
			else if (c is NavMeshAgent)
				Console.WriteLine("  destination " + ((NavMeshAgent)c).destination + " remaining " + Text(((NavMeshAgent)c).remainingDistance));
			else if (c is MonoBehaviour)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
					Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " " + Text(f.GetValue(c)));
		}
	}

	// Numbers, flags and text as they are, objects by name, arrays item by item.
	static string Text(object value) {
		// A destroyed object tests false here and prints as null, the same as a missing one.
		if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		// A string is an IEnumerable of chars, so strings are kept out of this branch. Lists and
		// arrays print item by item, each item going through Text again.
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : value.ToString();
	}

	static float Number(string s) {
		// Uses the invariant culture, so 0.5 parses the same whatever the machine's locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
