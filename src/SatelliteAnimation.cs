using UnityEngine;

public class SatelliteAnimation : MonoBehaviour {

	public Animation clip;
	// Use this for initialization
	void Start () {
		// Starts the satellite animation 100 seconds in.
		clip ["Satellite"].time = 100;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
