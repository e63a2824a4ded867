/*
 * Fills each Text from the localized table, using the key at the same index in keyString.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalisation : MonoBehaviour
{
		
	public int numberOfLine;
	public Text[] textObject;
	public string[] keyString;
	
	void Start ()
	{
			ChangeLanguage ();
	}
		
	public void ChangeLanguage ()
	{
			// If the two arrays differ in length, a message is logged and no text changes.
			if (textObject.Length != keyString.Length) {
				Debug.Log ("GRESKA: nejednak broj dugmadi i stringova");
			} else {		
				for (int i = 0; i<textObject.Length; i++) {
					textObject [i].text = Game.control.GetTextData (keyString [i]); 
				}
			}
	}
}
