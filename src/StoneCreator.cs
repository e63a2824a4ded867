using UnityEngine;

/// <summary>
/// Stone is one overlay sprite that fades as the shield drops under hammer taps.
/// </summary>
public class StoneCreator : MonoBehaviour
{
	public GameObject stoneList;

	private GameObject stone;

	public void Create()
	{
		stone = Instantiate(stoneList) as GameObject;
		stone.transform.parent = transform.FindChild("Roto");
		stone.transform.localPosition = new Vector3(0, 0, 0);
		stone.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}

	public void BreakeStone()
	{
		// Shield 6 is whole stone, 0 is gone.
		stone.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(GetComponent<BlockControll>().shield/6));
	}
}
