/*
 * Destroys its own object 0.2 seconds after it starts.
 */
using UnityEngine;

public class BombSphere : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 0.2f);
	}
}
