/*
 * Puts a bubble cover on a block and pops the block after a delay.
 */
using UnityEngine;

public class BubbleCreator : MonoBehaviour 
{
    public GameObject bubbleList;
    public GameObject bubbleBase;
    public ParticleSystem bubbleBoom;

    /// <summary>
    /// Parents the bubble under the block's Roto child, tags its TouchZone as barbed, and schedules
    /// the pop 35 seconds later.
    /// </summary>
    public void Create()
    {
        GameObject temp = Instantiate(bubbleList) as GameObject;
        temp.transform.parent = transform.FindChild("Roto");
        temp.transform.localPosition = new Vector3(0, 0, 0);
        temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        bubbleBase = temp;

        Invoke("PopBubble", 35f);
        gameObject.transform.FindChild("TouchZone").tag = "barbed";
    }

    /// <summary>
    /// Popping waits a further 0.5 seconds, then plays the sound and burst and removes the block
    /// through BlockControll.
    /// </summary>
    public void PopBubble()
    {
		Invoke("DelayPopBubble", 0.5f);
    }

	private void DelayPopBubble()
	{
		Arcade.arcade.PlaySfx("sfxBaloon");

		Instantiate(bubbleBoom, transform.position + new Vector3(0, 0, -0.2f), Quaternion.identity);

		GetComponent<BlockControll>().DestroySelf();
	}
}
