using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the tutorial's lessons in order and lays its only blocks; popUp[popUpStatus] is the one
/// popup shown.
/// </summary>
public class TutorialBlockCreator : BlockCreator
{
	public GameObject[] popUp;
	public GameObject coinPick;
	public GameObject energyPick;
	public GameObject bombPick;

	public int mainStatus;
	public int popUpStatus;

	/// <summary>
	/// Column, row and the four tile colours of each block, bottom to top per column. No colours
	/// meet until the block at column 2, row 0 is turned once: its tile 0 then meets tile 2 of
	/// the block above.
	/// </summary>
	private int[,] field = { {1, 0, 0, 1, 2, 3}, {2, 0, 2, 3, 0, 1}, {3, 0, 0, 1, 2, 3}, {2, 1, 3, 2, 0, 1} };

	// Replaces BlockCreator.Update, so no random blocks are dropped.
	void Update()
	{
		switch(mainStatus)
		{
			// Lesson 1: tap the coin.
			case 0:
				coinPick.SetActive(true);
				mainStatus = 1;
			break;

			// Lesson 2: tap the energy.
			case 1:
				if(TutorialArcade.arcade.dropCount >= 1)
				{
					popUpStatus = 1;
					energyPick.SetActive(true);
					mainStatus = 2;
				}
			break;

			// Lesson 3: turn a block to make a match; BlockControll sets popUpStatus 3 on it.
			case 2:
				if(TutorialArcade.arcade.dropCount >= 2)
				{
					popUpStatus = 2;
					CreateSavedBlocks(FieldBlocks());
					mainStatus = 4;
				}
			break;

			// Lesson 4: drag the bomb onto the blocks.
			case 4:
				if(popUpStatus == 3)
				{
					bombPick.SetActive(true);
					mainStatus = 5;
				}
			break;

			case 5:
				if(TutorialArcade.arcade.dropCount >= 3)
				{
					mainStatus = 6;
					Game.control.level = 1;
					Game.control.status = 0;
					Game.control.SaveGame();
					GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("Map");
				}
			break;
		}

		for(int i = 0; i < popUp.Length; i++)
			popUp[i].SetActive(i == popUpStatus);
	}

	private List<DefBlock> FieldBlocks()
	{
		List<DefBlock> blocks = new List<DefBlock>();

		for(int i = 0; i < field.GetLength(0); i++)
		{
			DefBlock block = new DefBlock();
			block.type = 1;
			block.xPos = field[i, 0];
			block.yPos = field[i, 1];

			for(int k = 0; k < 4; k++)
				block.tile[k] = field[i, k + 2];

			blocks.Add(block);
		}

		return blocks;
	}
}
