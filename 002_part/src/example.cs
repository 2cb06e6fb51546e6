/*
 * Switches the app to full-screen mode when Example is called.
 */
using UnityEngine;

public class example : MonoBehaviour {

	void Example () {
		Screen.fullScreen = true; 
	}

}
