// Stand-in for the Mobclix Android ad SDK: keeps where the banner is and whether it shows, and logs each call.
using UnityEngine;

public enum MobclixAndroidAd { BANNER }

public static class MobclixAndroid
{
	public static Vector2 bannerPosition;
	public static bool bannerShown;

	public static float getScreenDensity() { return 1; }

	public static void createBanner(MobclixAndroidAd type, float x, float y) {
		bannerPosition = new Vector2(x, y);
		Debug.Log("Mobclix: banner " + type + " created at " + bannerPosition);
	}

	public static void hideBanner(bool hide) {
		bannerShown = !hide;
		Debug.Log("Mobclix: banner " + (hide ? "hidden" : "shown"));
	}

	public static void getAd() { Debug.Log("Mobclix: new ad requested"); }
}
