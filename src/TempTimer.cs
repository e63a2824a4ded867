/*
 * Four seconds after start, the fader loads the next named scene.
 */
using UnityEngine;

public class TempTimer : MonoBehaviour {

	public GameObject fader;
	// Use this for initialization
	void Start () {
		Invoke ("NextScene", 4.0f);
	}

	void NextScene()
	{
		fader.GetComponent<FadeInOut> ().LoadNextLevel ("FacebookLogin");
	}
}
