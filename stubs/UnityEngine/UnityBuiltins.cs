// A plain stand-in for the Unity engine: the UnityScript built-in that GameManager calls.
namespace UnityScript.Lang {
	public static class UnityBuiltins {
		// The whole part, as UnityScript does.
		public static int parseInt(float value) {
			return (int)value;
		}
	}
}
