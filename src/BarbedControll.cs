/*
 * Pops the parent bubble of each barbed-tagged collider inside this trigger.
 */
using UnityEngine;

public class BarbedControll : MonoBehaviour {

	void OnTriggerStay (Collider other) {
		if(other.tag == "barbed"){
			other.transform.parent.GetComponent<BubbleCreator>().PopBubble();
		}
	}
}
