using UnityEngine;

public class ParticleUI : MonoBehaviour {

	/// <summary>
	/// Moves the renderer onto the "Particles" sorting layer so the effect draws over the UI.
	/// </summary>
	void Start ()
	{
		ParticleSystem particle = GetComponent<ParticleSystem> ();
		particle.GetComponent<Renderer>().sortingLayerName = "Particles";
	}

	// Update is called once per frame
	void Update () {
	
	}
}
