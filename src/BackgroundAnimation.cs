using UnityEngine;

public class BackgroundAnimation : MonoBehaviour {
	public Animation clip;
	public string anime;
	public int time;

	// Use this for initialization
	void Start () {
		// Starts the named clip from the given offset so copies of the animation run out of step.
		clip[anime].time = time;
	}
}
