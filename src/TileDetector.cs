using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One coloured tile; counts how many of its two outer neighbours have its colour.
/// </summary>
public class TileDetector : MonoBehaviour
{
	public int tileColor;

	public int CheckContact(int col, int row, int k)
	{
		// Left tiles (0, 2) look left and right tiles (1, 3) look right; top tiles (0, 1) look up
		// and bottom tiles (2, 3) look down. The tile across a side is k^1, across a top or bottom
		// edge k^2: tile 0 meets the left block's 1 and the upper block's 2.
		int side = (k == 0 || k == 2) ? -1 : 1;
		int upDown = (k < 2) ? 1 : -1;
		int combo = 0;

		if(SameColor(col + side, row, k ^ 1))
			combo++;

		if(SameColor(col, row + upDown, k ^ 2))
			combo++;

		return combo;
	}

	/// <summary>
	/// A neighbour counts only if it is there, is a tiled block and has landed.
	/// </summary>
	private bool SameColor(int col, int row, int k)
	{
		List<GameObject>[] column = GameObject.Find("Creator").GetComponent<BlockCreator>().column;

		if(col < 0 || col >= column.Length || row < 0 || row >= column[col].Count)
			return false;

		BlockControll block = column[col][row].GetComponent<BlockControll>();

		if(!block.IsTiledBlock() || block.drop)
			return false;

		return block.GetComponent<TileCreator>().tile[k].GetComponent<TileDetector>().tileColor == tileColor;
	}
}
