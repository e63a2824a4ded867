/*
 * Puts each listed text object under this object when the scene starts.
 */
using UnityEngine;

public class SetParentText : MonoBehaviour
{

	public GameObject[] textBox;
	// Use this for initialization
	void Start ()
	{
		foreach (GameObject gm in textBox)
		{
			// Passing false keeps each object's local position, rotation and scale, not its world
			// placement.
			gm.transform.SetParent(transform, false);
		}
	}
}
