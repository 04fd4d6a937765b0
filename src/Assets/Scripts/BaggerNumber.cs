/*
 * Draws the integer baggerNumber as a GUI label at this object's screen height, using camera zoom
 * and text style from the shared image importer, and only while its parent object is active.
 */
using UnityEngine;

public class BaggerNumber : MonoBehaviour {
	public static BaggerNumber instance;
	GUIStyle style;
	Rect drawRect;
	
	Transform thisTransform;
	
	public Camera cam;
	
	public int baggerNumber = 4;
	
	// Use this for initialization
	 void Awake () {
		if(!instance){
			instance = this;
		}
		
		cam.orthographicSize = AssetImport.TheImages.messageOrthoSize;
		style = AssetImport.TheImages.messageStyle;
	}
	void Start () {
		useGUILayout = false;
		thisTransform = transform;
		
		drawRect = new Rect(AssetImport.IsLandscape ? AssetImport.TheImages.messageXLandscape : AssetImport.TheImages.messageXPosition,0, Screen.width, 80);
	}
	
	void OnGUI(){
		if(transform.parent.gameObject.active){
			Vector3 p = thisTransform.position;
			
			Vector3 result = cam.WorldToScreenPoint(p);
			
			drawRect.x = AssetImport.IsLandscape ? AssetImport.TheImages.messageXLandscape : AssetImport.TheImages.messageXPosition;
			
			// GUI rows count from the top but screen points from the bottom, so a height of 480
			// and a point y of 100 put the label at 380.
			drawRect.y = Screen.height-result.y;
			
			GUI.Label(drawRect, ""+baggerNumber, style);
		}
	}
	
	public void SetFontColor(Color c){
		style.normal.textColor = c;
	}
}
