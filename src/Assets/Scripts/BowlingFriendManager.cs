/*
 * Textures are cached by URL. The first request stores null and starts one download, so callers
 * get null until it finishes.
 */
using UnityEngine;
using System.Collections;

public class BowlingFriendManager : MonoBehaviour {
	public static BowlingFriendManager instance;
	
	Hashtable images = new Hashtable();
	
	void Awake(){
		if(!instance){
			instance = this;
		}
	}
	
	public Texture2D GetImageForUrl(string url){
		if(!images.ContainsKey(url)){
			images[url] = null;
			StartCoroutine(LoadImage(url));
		}
		return (Texture2D)images[url];
	}
	
	IEnumerator LoadImage(string url){
		WWW www = new WWW(url);
		yield return www;
		images[url] = www.texture;
	}
}
