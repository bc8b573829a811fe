// A plain stand-in for the ad services (Heyzap, Unity Ads, StartApp): each call prints the ad it
// would show, and that is all.
using UnityEngine;

public class ShowAds : MonoBehaviour {
	public static void ShowHeyzapp() { Debug.Log("ad Heyzap"); }
	public static void ShowUnityadd() { Debug.Log("ad Unity Ads"); }
	public static void ShowStartApp() { Debug.Log("ad StartApp"); }

	// The message that Pause sends to the scene object "HeyzapAds".
	void showads() { ShowHeyzapp(); }
}
