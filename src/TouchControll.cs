using UnityEngine;

/// <summary>
/// On the block's "TouchZone": taps turn tiled blocks, melt ice and break stone, metal and net;
/// bomb blasts clear the block.
/// </summary>
public class TouchControll : MonoBehaviour
{
	public bool hotTouch;

	private BlockControll block;
	private bool gone;

	void Awake()
	{
		block = transform.parent.GetComponent<BlockControll>();
	}

	void Update()
	{
		if(hotTouch && !gone && !Game.control.pause)
		{
			// Ice melts 2 shield a second, and 1 more a second for each hot upgrade.
			block.shield -= (2 + Game.control.addHot)*Time.deltaTime;

			if(block.shield <= 0)
			{
				block.shield = 0;
				Arcade.arcade.PlaySfx("sfxIceBlock");
				DestroyBlock();
			}
		}
	}

	void OnMouseDown()
	{
		if(gone || Game.control.pause || block.drop)
			return;

		if(block.IsRotaryBlock())
		{
			Rotate();
			return;
		}

		switch(block.type)
		{
			case 3:
				hotTouch = true;
			break;

			case 4:
				block.shield -= 1 + Game.control.addHamer;
				block.GetComponent<StoneCreator>().BreakeStone();
			break;

			case 5:
				block.shield -= 1 + Game.control.addNet;
			break;

			case 6:
				block.shield -= 1 + Game.control.addHamer;
				block.GetComponent<MetalCreator>().BreakMetal();
			break;
		}

		if(block.type >= 4 && block.type <= 6 && block.shield <= 0)
			DestroyBlock();
	}

	void OnMouseUp()
	{
		hotTouch = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(gone || other.GetComponent<BombSphere>() == null)
			return;

		if(block.type == 3)
		{
			// Power follows BombControll: addBomb - 1, and 4 in the Tutorial scene.
			int power = Game.control.addBomb - 1;

			if(Application.loadedLevelName == "Tutorial")
				power = 4;

			block.GetComponent<IceCreator>().BombDestroy(power);

			if(block.shield <= 0)
				gone = true;
		}
		else DestroyBlock();
	}

	/// <summary>
	/// Quarter turn clockwise: the colours move 0 to 1 to 3 to 2 and back to 0.
	/// </summary>
	private void Rotate()
	{
		// The first turn of a level records its row; a turn in any other row spoils the record.
		if(Game.control.currentRow == -2)
			Game.control.currentRow = block.idRow;
		else if(Game.control.currentRow != block.idRow)
			Game.control.currentRow = -1;

		TileCreator tcr = block.GetComponent<TileCreator>();
		int[] color = new int[4];

		for(int k = 0; k < 4; k++)
			color[k] = tcr.tile[k].GetComponent<TileDetector>().tileColor;

		tcr.SetColor(1, color[0]);
		tcr.SetColor(3, color[1]);
		tcr.SetColor(2, color[3]);
		tcr.SetColor(0, color[2]);

		block.CheckContact(1);
	}

	// A block is cleared once, even if a tap and a blast reach it in the same frame.
	private void DestroyBlock()
	{
		gone = true;
		block.DestroySelf();
	}
}
