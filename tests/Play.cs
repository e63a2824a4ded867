using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, from empty PlayerPrefs and its own seed, and
/// plays it through the host's commands.
/// </summary>
public abstract class Play
{
	protected StringWriter log = new StringWriter();

	protected void Begin(int seed)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Console.SetOut(log);
		Restart();
	}

	/// <summary>A new start of the program on the same saved data.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		Program.Start();
		Do("wait 9");
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Do(line);
	}

	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static Game Game { get { return Game.control; } }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	protected static string TextOf(string name) { return Get<Text>(name).text; }

	/// <summary>From the main menu into a stage of that level and status.</summary>
	protected static void ToArcade(int level, int status = 0)
	{
		Game.level = level;
		Game.status = status;
		Do("call MainMenu ChangeScene", "call Fader LoadNextLevel Arcade", "wait 0.02");
	}

	/// <summary>A stage in progress whose saved field is these blocks: column, row, kind, shield and the four tiles.</summary>
	protected static void ToSavedField(int level, params int[][] blocks)
	{
		DatManager.Save("blockData", blocks.Select(b => new DefBlock { xPos = b[0], yPos = b[1], type = b[2], power = b[3], tile = b.Skip(4).Concat(new int[4]).Take(4).ToArray() }).ToList());
		ToArcade(level, 1);
		Do("call Arcade ResumeGame");
	}

	/// <summary>Plays on until a pickup of that name falls in, and gives its place.</summary>
	protected static Vector3 WaitFor(string name)
	{
		while (Find(name) == null)
			Do("wait 0.1");
		return Find(name).transform.position;
	}

	protected static BlockControll BlockAt(int col, int row)
	{
		List<GameObject> column = Get<BlockCreator>("Creator").column[col];
		return row < column.Count ? column[row].GetComponent<BlockControll>() : null;
	}

	protected static bool Gone(BlockControll block)
	{
		return !Get<BlockCreator>("Creator").column.Any(c => c.Contains(block.gameObject));
	}

	protected static int[] Tiles(BlockControll block)
	{
		return block.GetComponent<TileCreator>().tile.Select(t => t.GetComponent<TileDetector>().tileColor).ToArray();
	}
}
