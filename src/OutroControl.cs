/*
 * Twenty seconds after start, the fader loads the main menu.
 */
using UnityEngine;

public class OutroControl : MonoBehaviour {

	public GameObject fader;

	void Start () {
	
		Invoke ("FadeOut", 20);

	}

	void FadeOut()
	{
		fader.GetComponent<FadeInOut> ().LoadNextLevel ("Main Menu");
	}
}
