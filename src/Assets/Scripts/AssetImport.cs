/*
 * Lazily builds the shared ImageImporter: the first read of TheImages instantiates the
 * "ImageImport Android" resource and keeps its component, so later reads reuse it, while both
 * platform flags always return false.
 */
using UnityEngine;

public class AssetImport : MonoBehaviour {
	public static bool _isIPad = false;
	
	public static ImageImporter _imageImport;
	public static ImageImporter TheImages {
		get {
			if(_imageImport == null)
			{
				LoadAssets();
			}
			return _imageImport;
		}
	}
	
	public static bool IsIPad {
		get {
			return false;
		}
	}
	public static bool IsLandscape {
		get {
			return false;
		}
	}
	
	static void LoadAssets(){
		GameObject importer;
		importer = (GameObject)Instantiate(Resources.Load("ImageImport Android"),Vector3.zero, Quaternion.identity);
		_imageImport = (ImageImporter)importer.GetComponent("ImageImporter");
	}
}
