using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class FrameRateCounter : MonoBehaviour
{
	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	float updateInterval = 0.5F;
	
	void Start()
	{
		// Turns itself off without a GUIText rather than failing every frame.
		if(!guiText)
		{
			Debug.Log("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// A 0.02 s frame at time scale 1 adds 50; the interval average is shown.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			guiText.text = ""+(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
