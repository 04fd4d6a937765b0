/*
 * Keeps one persistent ad object: the first instance creates a top banner, shows it and starts a
 * loop that requests a new ad every 20 seconds, while ShowAd and HideAd toggle its visibility.
 */
using UnityEngine;
using System.Collections;

public class AdController : MonoBehaviour {
	
	static AdController instance;
	public static bool isLandscape = true;
	
	void Awake(){
		if(!instance){
			instance = this;
			InitAds();
			DontDestroyOnLoad(this);
		} else {
			DestroyImmediate(gameObject);
		}
	}
	
	static void InitAds(){
		float density = MobclixAndroid.getScreenDensity();
		MobclixAndroid.createBanner(MobclixAndroidAd.BANNER, 
			Screen.width/2-320*density/2, 0);
		MobclixAndroid.hideBanner(false);
		
		instance.StartCoroutine(instance.AndroidUpdateBanner());
	}
	
	public IEnumerator AndroidUpdateBanner(){
		while(true){
			yield return new WaitForSeconds(20);
			MobclixAndroid.getAd();
		}
	}
	
	public static void ShowAd(){
		MobclixAndroid.hideBanner(false);
	}
	
	public static void HideAd(){
		MobclixAndroid.hideBanner(true);
	}
}
