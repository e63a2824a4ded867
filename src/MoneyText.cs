using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour {
	
	Text text;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Refreshed every frame so the balance follows spending.
		text.text = Game.control.addCoins.ToString();
		
	}
}
