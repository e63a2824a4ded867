using UnityEngine;

public class WinTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Escape quits immediately, with no confirmation.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}

	}
}
