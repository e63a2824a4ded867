using UnityEngine;

/// <summary>
/// The shield sits in front of the tiles and fades with each match until the block is a plain
/// rotary tile.
/// </summary>
public class ShieldCreator : MonoBehaviour
{
	public GameObject shieldList;

	private GameObject shield;

	public void Create()
	{
		shield = Instantiate(shieldList) as GameObject;
		shield.transform.parent = transform.FindChild("Roto");
		shield.transform.localPosition = new Vector3(0, 0, -0.1f);
		shield.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}

	public void BreakeShield()
	{
		// Shield 6 is whole, 0 or below is gone.
		shield.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(GetComponent<BlockControll>().shield/6));
	}
}
