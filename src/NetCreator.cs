/*
 * Puts one copy of the net template at the centre of the block's Roto child.
 */
using UnityEngine;

public class NetCreator : MonoBehaviour
{
	public GameObject netList;

	public void Create()
	{
		GameObject temp = Instantiate(netList) as GameObject;
		temp.transform.parent = transform.FindChild("Roto");
		temp.transform.localPosition = new Vector3(0, 0, 0);
	}
}
