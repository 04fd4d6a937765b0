/*
 * A component whose Awake does nothing.
 */
using UnityEngine;

public class OpenFeintButton : MonoBehaviour {

	void Awake () {
	}
	
}
