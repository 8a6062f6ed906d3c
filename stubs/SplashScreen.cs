// Stand-in for the platform's splash screen: there is none, so Hide only says so.
using UnityEngine;

public static class SplashScreen {
	public static void Hide() { Debug.Log("splash hidden"); }
}
