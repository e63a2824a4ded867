using UnityEngine;

/// <summary>
/// Removes its object once the particle system has finished; isActive stops Destroy being called a
/// second time.
/// </summary>
public class ParticleKillSelf : MonoBehaviour {

	bool isActive = true;
	// Update is called once per frame
	void Update () {
		if (!GetComponent<ParticleSystem>().IsAlive() && isActive)
		{
			isActive = false;
			Destroy(gameObject);
		}
	
	}
}
