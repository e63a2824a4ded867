using UnityEngine;

/// <summary>
/// Metal is one overlay sprite that fades as the shield drops under hammer taps.
/// </summary>
public class MetalCreator : MonoBehaviour
{
	public GameObject metalList;

	private GameObject metal;

	public void Create()
	{
		metal = Instantiate(metalList) as GameObject;
		metal.transform.parent = transform.FindChild("Roto");
		metal.transform.localPosition = new Vector3(0, 0, 0);
		metal.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
	}

	public void BreakMetal()
	{
		// Shield 6 is whole metal, 0 is gone.
		metal.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(GetComponent<BlockControll>().shield/6));
	}
}
