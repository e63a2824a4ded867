using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds two Text references and has no behaviour of its own.
/// </summary>
public class ProfileInfo : MonoBehaviour {
	public Text control;
	public Text findObject;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
