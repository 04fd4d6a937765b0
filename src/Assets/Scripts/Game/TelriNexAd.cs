/*
 * Sizes imageRect to the ad button style's normal background texture on Start, with GUILayout
 * turned off.
 */
using UnityEngine;

public class TelriNexAd : MonoBehaviour {
    public GUIStyle adButtonStyle;
    private Rect imageRect;

    // Use this for initialization
    void Start()
    {
        useGUILayout = false;
        imageRect = new Rect(0,0,adButtonStyle.normal.background.width, adButtonStyle.normal.background.height);
    }
}
