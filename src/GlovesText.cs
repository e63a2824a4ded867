using UnityEngine;
using UnityEngine.UI;

public class GlovesText : MonoBehaviour {

	Text text;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();

	}
	
	// Update is called once per frame
	void Update () {
	
		// Refreshed every frame so purchases show up immediately.
		text.text = Game.control.addGloves.ToString();

	}
}
