/*
 * Keeps five columns of block objects and spawns new blocks into the shortest column on a timer.
 * Each list is ordered bottom to top, so a block's index is its idRow. Update starts and stops the
 * timer against the live block count in tempStopInvoke, and Create adds one block per call.
 * DestroyBlock removes a block, renumbers its column and lets the blocks above fall again. The
 * save methods write the columns out and rebuild them in the same order, and DestroyAllBlock
 * clears the field one block every 0.1 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BlockCreator : MonoBehaviour 
{
	public GameObject prefab;
	public AudioClip sfxDestroy;
	public GameObject scoreCtrl;

	/// <summary>
	/// The array index is the x column; the list position is the row from the bottom.
	/// </summary>
	public List<GameObject>[] column = new List<GameObject>[5];
	
	private bool stopedInvoke = true;
	/// <summary>
	/// Blocks spawned and not yet destroyed; spawning stops when this reaches maxBlock.
	/// </summary>
	private int tempStopInvoke;
	private RaycastHit hit;

	/// <summary>
	/// Blocks that have a type; when it drops to 0 on a removal, the cleared-screen bonus is given.
	/// </summary>
	public int tempTheCleaner;

	void Awake()
	{
		for(int i = 0; i < column.Length; i++)		
			column[i] = new List<GameObject>();
	}
	
	void Update()
	{
		// Stop once the field holds maxBlock blocks, and restart when a removal brings it below
		// that, unless the game is paused.
		if(tempStopInvoke > Game.control.maxBlock - 1)
		{
			CancelInvoke();
			stopedInvoke = true;
		}
		
		if(tempStopInvoke < Game.control.maxBlock && stopedInvoke && !Game.control.pause)
		{
			stopedInvoke = false;

			// Numbered levels spawn on a repeating timer; otherwise a single delayed call is made,
			// and Create re-arms itself only in level -1.
			if(Game.control.level > 0)
				InvokeRepeating("Create", 0.5f, Arcade.arcade.speed);
			else Invoke("Create", 0.5f);
		}
	}

	void Create()
	{
		// While the field is being cleared in level -1, spawning waits and retries every 2
		// seconds.
		if(Game.control.level == -1 && Game.control.destroyAllCheck == true) 
		{
			Invoke("Create", 2f);
			return;
		}

		List<int> minColumns = new List<int>();
		int minSize = 100;

		// Pick one of the shortest columns at random; for example, counts 3,1,1,4,2 give
		// candidates 1 and 2, and minSize then holds the chosen column index.
		foreach(List<GameObject> c in column)
		{
			if(c.Count < minSize)
				minSize = c.Count;
		}

		for(int i = 0; i < column.Length; i++)
		{
			if(column[i].Count == minSize)
				minColumns.Add(i);
		}

		minSize = minColumns[UnityEngine.Random.Range(0, minColumns.Count)];
		
		Vector3 creatPos = new Vector3(minSize, 12, 0);
		
		// Spawn at y 12, or one unit above the column's top block if that is higher.
		if(column[minSize].Count > 0)
			creatPos.y = Mathf.Max(12, column[minSize][column[minSize].Count - 1].transform.position.y + 1f);

		GameObject tempObj = Instantiate(prefab, creatPos, Quaternion.identity) as GameObject;

		tempObj.GetComponent<BlockControll>().idCol = minSize;		       
		// The new block's row is the column count before it is added; type 0 leaves its type to be
		// rolled on landing.
		tempObj.GetComponent<BlockControll>().idRow = column[minSize].Count;
		tempObj.GetComponent<BlockControll>().type = 0;

		column[minSize].Add(tempObj);

		tempStopInvoke++;

        if(Game.control.level == -1)
			Invoke("Create", Arcade.arcade.speed);
	}

	public void CreateSavedBlocks(List<DefBlock> tBlock)
	{
		foreach(DefBlock element in tBlock)
		{
			Vector3 creatPos = new Vector3(element.xPos, element.yPos, 0);
			// The column comes from the saved x, and rows follow list order, which FillSaveBlocks
			// writes bottom to top per column.
			int tempCol = (int)creatPos.x;
			
			GameObject tempObj = Instantiate(prefab, creatPos, Quaternion.identity) as GameObject;
			
			tempObj.GetComponent<BlockControll>().idCol = tempCol;		
			tempObj.GetComponent<BlockControll>().idRow = column[tempCol].Count;
			tempObj.GetComponent<BlockControll>().type = element.type;
			// The shield is set before CreateSavedTile so that the damage visuals draw from it.
			tempObj.GetComponent<BlockControll>().shield = element.power;
			column[tempCol].Add(tempObj);
			tempStopInvoke++;

			// Only typed blocks count toward the cleared-screen total, matching the count made on
			// landing.
			if(element.type > 0)
				tempTheCleaner++;

			tempObj.GetComponent<BlockControll>().CreateSavedTile(element);
		}
	}

	/// <summary>
	/// Walks columns 0 to 4, bottom to top, recording type, shield and position, plus the four tile
	/// colors for types 1, 2 and 8.
	/// </summary>
	public void FillSaveBlocks(out List<DefBlock> tBlock)
	{
		tBlock = new List<DefBlock>();
		
		for(int i = 0; i < 5; i++)
		{
			if(column[i].Count > 0)
			{
				for(int j = 0; j < column[i].Count; j++)
				{
					DefBlock newTileBlock = new DefBlock();

					BlockControll tempBlock = column[i][j].GetComponent<BlockControll>();

					newTileBlock.type = tempBlock.type;
					newTileBlock.power = tempBlock.shield;
					newTileBlock.xPos = tempBlock.transform.position.x;
					newTileBlock.yPos = tempBlock.transform.position.y;
					
					if(tempBlock.type == 1 || tempBlock.type == 2 || tempBlock.type == 8)
					{							
						TileCreator tCtr = tempBlock.GetComponent<TileCreator>();

						for(int k = 0; k < 4; k++)
							newTileBlock.tile[k] = tCtr.tile[k].GetComponent<TileDetector>().tileColor;
					}
					
					tBlock.Add(newTileBlock);
				} 
			}
		}
	}

	public void DestroyAllBlock()
	{
		bool destroyStatus = false;

		// Removes the top block of the first non-empty column, then calls itself again after 0.1
		// seconds until every column is empty.
		foreach(List<GameObject> col in column)
		{
			if(col.Count > 0 && !destroyStatus)
			{
				col[col.Count-1].GetComponent<BlockControll>().DestroySelf();
				destroyStatus = true;
			}
		}

		if(destroyStatus)
			Invoke("DestroyAllBlock", 0.1f);
		else 
		{
			// In level -1, clearing ends and spawning resumes; other levels move on to the
			// WellDone scene.
			if(Game.control.level != -1)
				GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("WellDone");
			else Game.control.destroyAllCheck = false;
             
			tempStopInvoke = 0;
			tempTheCleaner = 0;
		}
	}

	public void DestroyBlock(int tCol, int tRow)
	{
		GetComponent<AudioSource>().PlayOneShot(sfxDestroy);

		// Both counters drop by one per removal; the bonus fires only when the typed count reaches
		// exactly 0 in a numbered level.
		tempStopInvoke--;
		tempTheCleaner--;

		if(tempTheCleaner == 0 && Game.control.level > 0)
		{
			GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(1000);
			Game.control.theCleaner++;

			// The 50th clear plays the achievement instead of the clear effects.
			if(Game.control.theCleaner == 50)
				Game.control.AchievementPlay();
			else
			{
				Arcade.arcade.clearScreen.Play();
				Arcade.arcade.sfxSkyClear.Play();
			}
		}

		// Numbered levels advance the progress slider; otherwise each removal scores, except
		// during a full clear.
		if(Game.control.level > 0)
			GameObject.Find("Progress").GetComponent<UnityEngine.UI.Slider>().value++;
		else if(!Game.control.destroyAllCheck)
			scoreCtrl.GetComponent<ScoreControll>().AddVictoriousScore(1);

		// Remove by index, then renumber: taking row 1 from a column of four turns rows 2 and 3
		// into 1 and 2, and setting drop makes them re-check matches once they land.
		GameObject block = column[tCol][tRow];
		column[tCol].RemoveAt(tRow);
		Destroy(block);

		for(int upd = 0; upd < column[tCol].Count; upd++)
		{
			column[tCol][upd].GetComponent<BlockControll>().idRow = upd;
			column[tCol][upd].GetComponent<BlockControll>().drop = true;
		}
	}
}
