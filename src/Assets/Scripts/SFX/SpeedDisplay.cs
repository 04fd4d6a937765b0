using UnityEngine;

public class SpeedDisplay : MonoBehaviour
{
	public GameObject ball;

	// Use this for initialization
	void Start ()
	{
		guiText.font.material.color = Color.black;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Raw speed in units per second, printed with default float formatting and no rounding.
		guiText.text = string.Empty + ball.rigidbody.velocity.magnitude;
	}
}
