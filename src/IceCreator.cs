/*
 * Stacks three ice sprites on a block and fades them out as its shield falls, removing the block
 * when the shield reaches 0.
 */
using UnityEngine;

public class IceCreator : MonoBehaviour 
{
	public GameObject[] iceList;	
	public GameObject[] ice = new GameObject[3];
	public GameObject touchCtrl;
	
	private float iceAlpha;

	public void Create()
	{
		for(int i = 0; i < 3; i++)
		{
			GameObject temp = Instantiate(iceList[i]) as GameObject;
			temp.transform.parent = transform.FindChild("Roto");
			// Layers sit 0.02 apart on z, in index order.
			temp.transform.localPosition = new Vector3(0, 0, i*0.02f);
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			ice[i] = temp;
		}
	}

	public void BombDestroy(int power)
	{
        // Damage is 0.4 per bomb power level plus one, plus 0.4 per addHot level, and the shield
        // is clamped at 0.
        GetComponent<BlockControll>().shield -= (power + 1)*0.4f + (Game.control.addHot * 0.4f);

		if(GetComponent<BlockControll>().shield < 0)
            GetComponent<BlockControll>().shield = 0;

        // Half the shield sets the fade, one unit per layer, with layer 0 fading first. Shield 6
        // shows all three layers; power 2 with addHot 1 takes 1.6, leaving 4.4 and a fade value of
        // 2.2, so layer 0 is at 0.2.
        iceAlpha = GetComponent<BlockControll>().shield/2;
		ice[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha-2));
		ice[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha-1));
		ice[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha)); 	      

		if(iceAlpha <= 0)
			GetComponent<BlockControll>().DestroySelf();
	}
	
	public void BreakeIce()
	{
        iceAlpha = GetComponent<BlockControll>().shield/2;
		ice[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha-2));
		ice[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha-1));
		ice[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(iceAlpha));
	}

	/// <summary>
	/// While hotTouch is set, the layers are redrawn every frame; the shield itself does not change
	/// here.
	/// </summary>
	void Update()
	{
		if(touchCtrl.GetComponent<TouchControll>().hotTouch)
			BreakeIce();
	}
}
