// A plain stand-in for the Unity engine: sound, animation, screen GUI, navigation and debug output.
// Nothing is drawn or heard: each part keeps or prints what it would do.
using System;

namespace UnityEngine {
	public class AudioClip : Object { }

	public class Texture2D : Object { }

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("one shot " + clip.name);
		}
	}

	public class Animation : Component {
		public string playing;	// (host) the clip playing
		public bool isPlaying { get { return playing != null; } }

		public void Play(string clip) { playing = clip; }
		public void Stop() { playing = null; }
	}

	public class GUITexture : Component {
		public Texture2D texture;
		public Rect pixelInset;

		// (host) where it stands on the screen, in pixels
		public Rect screenRect {
			get {
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition) {
			return screenRect.Contains(screenPosition);
		}
	}

	public class GUIText : Component {
		public string text;
	}

	public class NavMeshAgent : Component {
		public Vector3 destination;
		public bool pathPending;	// (host) the path is still being worked out; remainingDistance reads 0 meanwhile
		public float remainingDistance { get { return pathPending ? 0 : Vector3.Distance(transform.position, destination); } }

		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Gizmos {
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawIcon(Vector3 center, string name) {
			Console.WriteLine("gizmo icon " + name + " at " + center);
		}

		public static void DrawLine(Vector3 from, Vector3 to) {
			Console.WriteLine("gizmo line " + from + " to " + to + " " + color);
		}
	}
}
