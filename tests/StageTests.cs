/*
 * Plays whole stages through the host's commands and checks what a player would see: a stage built
 * from its level file, falling, turning and matching blocks, a win, pausing with its save and
 * restore, pickups and combo bonuses, special block kinds, running out of energy and the endless
 * zone. Most tests save a field with ToSavedField so that each tap has a known outcome.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
	// A field where one quarter turn of the block at column 1, row 0 meets the block at column 0.
	static readonly int[] left = { 0, 0, 1, 0, 0, 1, 3, 2 }, right = { 1, 0, 1, 0, 0, 2, 1, 3 };

	[Fact]
	public void StageStartsFromTheLevelFile()
	{
		Begin(11);
		ToArcade(20);
		Arcade arcade = Arcade.arcade;
		// Level 20 gives fall speed 1.75, 19 progress steps and a weight of 74 out of 100 for kind
		// 1, held at index 4.
		Assert.Equal((1.75f, 19f, 4, 74, 100), (arcade.speed, arcade.progress.maxValue, arcade.creationData[0], arcade.creationData[4], arcade.totalRand));
		Assert.True(Game.pause);
		Assert.StartsWith("Stone blocks", TextOf("IntroText"));
		Do("call Arcade StartAfterIntro");
		Assert.False(Game.pause);
		Assert.Null(Find("Intro"));
		Assert.Equal(("chapter1", "Lbgr2", true), (Get<SpriteRenderer>("Background").sprite.name, arcade.music.clip.name, arcade.music.isPlaying));
		Assert.Null(Find("BarbedWire"));
		Assert.Null(Find("SonicGun"));

		// With both flags set, the next stage shows both objects and starts unpaused.
		Game.addBarbedWire = Game.addMetalGun = true;
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		ToArcade(2);
		Assert.False(Game.pause);
		Assert.NotNull(Find("BarbedWire"));
		Assert.NotNull(Find("SonicGun"));
	}

	[Fact]
	public void BlocksFallTurnMatchAndRaiseTheAlarm()
	{
		Begin(12);
		ToArcade(1);
		Do("call Arcade StartAfterIntro", "wait 10");
		int[] counts = Get<BlockCreator>("Creator").column.Select(c => c.Count).ToArray();
		Assert.True(counts.Max() - counts.Min() <= 1);
		Assert.All(Get<BlockCreator>("Creator").column.SelectMany(c => c), b => Assert.Equal(b.GetComponent<BlockControll>().idRow, b.transform.position.y));

		// Column 0 is stacked to the top row under the left block; a plain block rests on the right one.
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		int[][] stones = Enumerable.Range(1, 5).Select(r => new[] { 0, r, 4, 6 }).ToArray();
		ToSavedField(1, stones.Prepend(left).Concat(new[] { right, new[] { 1, 1, 1, 0, 4, 4, 4, 4 } }).ToArray());
		Do("wait 0.1");
		Assert.Equal(1f, Get<SpriteRenderer>("Alarm").color.a);
		Assert.True(Get<AudioSource>("AlarmSound").isPlaying);
		Slider energy = Get<Slider>("Energy");
		float before = energy.value;
		Do("tap 1 1");
		Assert.InRange(before - energy.value, 1f, 1.1f);
		int score = Game.score;
		// The turn at column 1, row 0 matches for 50 points and one progress step; the matched
		// block leaves and the all-4 block above falls to row 0.
		Do("tap 1 0", "wait 0.5");
		Assert.Equal((score + 50, 1f), (Game.score, Get<Slider>("Progress").value));
		Assert.Equal(new[] { 4, 4, 4, 4 }, Tiles(BlockAt(1, 0)));
		Assert.Equal(0f, BlockAt(1, 0).transform.position.y);

		// The block under a cleared one settles again and turns on a tap.
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		ToSavedField(1, new[] { 0, 0, 1, 0, 0, 1, 2, 3 }, new[] { 0, 1, 1, 0, 0, 2, 1, 3 }, new[] { 1, 0, 1, 0, 2, 2, 2, 2 }, new[] { 1, 1, 1, 0, 0, 1, 1, 1 });
		// Turning the block at column 0, row 1 clears it against column 1; the block below then
		// takes one turn, which moves its tiles 0, 1, 2, 3 to 2, 0, 3, 1.
		Do("wait 0.5", "tap 0 1", "wait 0.5", "tap 0 0");
		Assert.Equal(new[] { 2, 0, 3, 1 }, Tiles(BlockAt(0, 0)));
	}

	[Fact]
	public void FullProgressWinsTheLevel()
	{
		Begin(13);
		Game.progress = 9;
		// Progress starts at 9, so the single match finishes level 2.
		ToSavedField(2, left, right);
		Game.arcadeCoins = 30;
		Do("tap 1 0");
		// The win is saved at once as level 3 with status 0 and clears every column before
		// WellDone loads.
		Assert.Equal((3, 30030, 0), (Game.level, Game.addCoins, DatManager.Load<DatMain>("mainData").status));
		Assert.Equal(3, DatManager.Load<DatMain>("mainData").level);
		Assert.All(Get<BlockCreator>("Creator").column, Assert.Empty);
		Do("wait 1");
		Assert.Equal("WellDone", Scene);

		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		Game.progress = 55;
		ToSavedField(94, left, right);
		Do("tap 1 0", "wait 0.1");
		Assert.Equal("Outro", Scene);
	}

	[Fact]
	public void PauseSavesAndRestoresTheField()
	{
		Begin(14);
		ToArcade(31);
		Do("wait 15", "key Escape");
		float time = Time.time;
		string field = Field();
		Do("wait 1");
		Assert.Equal((0f, time, true), (Time.timeScale, Time.time, Find("PausePanel") != null));
		// Wiping the saved data first shows that the focus event itself writes status 1.
		PlayerPrefs.DeleteAll();
		Do("focus");
		Assert.Equal(1, DatManager.Load<DatMain>("mainData").status);
		Do("call Arcade ResumeGame", "wait 0.1");
		Assert.Equal((1f, false), (Time.timeScale, Game.pause));

		// Loading the stage again rebuilds the field as it was at the pause.
		Do("call Fader LoadNextLevel Arcade", "wait 0.02");
		Assert.Equal(field, Field());

		// Energy and progress changed after the last pause are saved at the focus and come back on a new start.
		Do("call Arcade ResumeGame");
		Get<Slider>("Energy").value = 42;
		Get<Slider>("Progress").value = 5;
		Do("focus");
		Restart();
		ToArcade(31, 1);
		Assert.Equal((42f, 5f), (Get<Slider>("Energy").value, Get<Slider>("Progress").value));
		Do("key Escape", "call Arcade GoToMainMenu", "wait 0.1");
		Assert.Equal(("Main Menu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void PickupsAndCombosPay()
	{
		Begin(15);
		Game.addEnergy = Game.addBomb = 1;
		ToArcade(2);
		Vector3 coin = WaitFor("Coin");
		Do($"tap {coin.x} {coin.y}");
		Assert.Equal(15, Game.arcadeCoins);
		Vector3 bomb = WaitFor("Bomb");
		// Dropped just above a lone block, the blast reaches it and not the blocks beside it.
		int col = Enumerable.Range(1, 3).First(c => Get<BlockCreator>("Creator").column[c].Count == 1);
		// Only columns 1 to 3 are searched, so both neighbours exist; a null neighbour counts as
		// not gone.
		BlockControll[] near = { BlockAt(col, 0), BlockAt(col - 1, 0), BlockAt(col + 1, 0) };
		Do($"drag {bomb.x} {bomb.y} {col} 0.8", "wait 0.1");
		Assert.Equal(new[] { true, false, false }, near.Select(b => b != null && Gone(b)));
		Get<Slider>("Energy").value = 50;
		Vector3 energy = WaitFor("EnergyPick");
		Do($"tap {energy.x} {energy.y}");
		Assert.Equal(53, Get<Slider>("Energy").value);

		// Six turns of the bottom block of column 1 in a row, each meeting column 0; then the last block goes.
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		ToSavedField(1, Enumerable.Range(0, 6).Select(r => new[] { 1, r, 1, 0, 0, 2, 1, 3 }).Prepend(left).ToArray());
		int score = Game.score;
		// Six matches add 5 × 200 + 50 = 1050; the unbroken run also sets comboGod and adds 2000.
		for (int i = 0; i < 6; i++)
			Do("tap 1 0", "wait 0.3");
		Assert.Equal((1, score + 5 * 200 + 50 + 2000), (Game.comboGod, Game.score));
		Do("call Fader LoadNextLevel Main Menu", "wait 0.1");
		// The lone kind 4 block with shield 1 is the last on the field; removing it sets
		// theCleaner and adds 1000, so the expected gain grows from 2000 to 3000.
		ToSavedField(1, new[] { 0, 0, 4, 1 });
		Do("tap 0 0");
		Assert.Equal((1, score + 5 * 200 + 50 + 3000), (Game.theCleaner, Game.score));
	}

	[Fact]
	public void SpecialBlocksAnswerTheirOwnWay()
	{
		Begin(16);
		Game.addBarbedWire = true;
		// Column 4 is kind 6 blocks under a kind 7 one; column 0 is a kind 2 block under a kind 8,
		// and kinds 3, 4 and 5 sit in row 0 of columns 1 to 3.
		int[][] metal = Enumerable.Range(0, 5).Select(r => new[] { 4, r, 6, 6 }).ToArray();
		ToSavedField(1, metal.Concat(new[] { new[] { 4, 5, 7, 6 }, new[] { 0, 0, 2, 0, 0, 1, 2, 3 }, new[] { 0, 1, 8, 6, 2, 1, 3, 2 },
			new[] { 1, 0, 3, 6 }, new[] { 2, 0, 4, 6 }, new[] { 3, 0, 5, 6 } }).ToArray());
		BlockControll bubble = BlockAt(4, 5), ice = BlockAt(1, 0), stone = BlockAt(2, 0), net = BlockAt(3, 0), shield = BlockAt(0, 1);
		Do("tap 0 0");
		Assert.Equal(new[] { 0, 1, 2, 3 }, Tiles(BlockAt(0, 0)));

		// Held for one second, the kind 3 block's shield falls from 6 to about 4 and its first ice
		// overlay reaches alpha 0.
		Engine.MouseDown(1, 0);
		Do("wait 1");
		Assert.Equal(4f, ice.shield, 1);
		Assert.Equal(0f, ice.GetComponent<IceCreator>().ice[0].GetComponent<SpriteRenderer>().color.a, 3);
		Do("wait 2");
		Engine.MouseUp();
		Do("tap 2 0");
		// Each tap takes one shield and the overlay alpha follows shield / 6; after six taps each,
		// the kind 4 and kind 5 blocks are gone.
		Assert.Equal((5f, 5f / 6), (stone.shield, Overlay(stone, "Stone")));
		Do("tap 2 0", "tap 2 0", "tap 2 0", "tap 2 0", "tap 2 0", "tap 3 0", "tap 3 0", "tap 3 0", "tap 3 0", "tap 3 0", "tap 3 0");
		Do("tap 0 1");
		// The kind 8 block keeps its kind and its place after losing one shield, while the
		// untapped kind 7 block is gone.
		Assert.Equal((5f, 5f / 6, 8), (shield.shield, Overlay(shield, "Shield"), shield.type));
		Assert.All(new[] { bubble, ice, stone, net }, b => Assert.True(Gone(b)));
		Assert.False(Gone(shield));
	}

	/// <summary>Each landed block's place, kind, shield and tile colours.</summary>
	static string Field()
	{
		// Skips blocks still dropping, so two snapshots agree only if every landed block kept its
		// place, kind, shield and, if tiled, its tiles.
		return string.Join(" ", Get<BlockCreator>("Creator").column.SelectMany(c => c).Select(b => b.GetComponent<BlockControll>()).Where(b => !b.drop)
			.Select(b => b.transform.position + ":" + b.type + ":" + b.shield + ":" + (b.IsTiledBlock() ? string.Concat(Tiles(b)) : "")));
	}

	static float Overlay(BlockControll block, string name)
	{
		return block.transform.FindChild("Roto").FindChild(name).gameObject.GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void EnergyOutEndsTheStage()
	{
		Begin(17);
		// With energy at 1, level 30 ends within a second and saves status 2.
		Game.energy = 1;
		ToSavedField(30, Enumerable.Range(0, 6).Select(r => new[] { 0, r, 4, 6 }).ToArray());
		Do("wait 1");
		Assert.Equal(("Game Over", 2), (Scene, DatManager.Load<DatMain>("mainData").status));
		Assert.Equal(("x3", "Continue"), (TextOf("Unlimited"), TextOf("ContinueText")));
		// Paying a life goes to the Map, leaving addGloves at 2 and status 1; with no gloves the
		// same call leads to the Shop.
		Do("call GameOver PayLife");
		Assert.Equal(("Map", 2, 1), (Scene, Game.addGloves, DatManager.Load<DatMain>("mainData").status));

		Game.addGloves = 0;
		Do("call Fader LoadNextLevel Game Over");
		Assert.Equal("Shop", TextOf("ContinueText"));
		Do("call GameOver PayLife");
		Assert.Equal("Shop", Scene);
		// Going to the menu from level 30 falls back to checkpoint 25 with status 0.
		Do("call Fader LoadNextLevel Game Over", "call GameOver GoToMenu");
		Assert.Equal(("Main Menu", 25, 0), (Scene, Game.level, DatManager.Load<DatMain>("mainData").status));
	}

	[Fact]
	public void EndlessZoneScoresTheRunAndRestoresTheCampaign()
	{
		Begin(18);
		Game.level = 60;
		Game.score = 777;
		Game.endlessMode = true;
		Game.SaveGame();
		Do("call MainMenu ChangeScene", "call Map EndlessMode", "wait 0.1");
		Arcade arcade = Arcade.arcade;
		// The endless run has its own speed and background, and its score starts at 0, not 777.
		Assert.Equal((0.6f, 4, 100, "chapter10", "Lbgr2", "0"), (arcade.speed, arcade.creationData[0], arcade.totalRand, Get<SpriteRenderer>("Background").sprite.name, arcade.music.clip.name, TextOf("Score")));
		Do("wait 20");
		int run = Game.score;
		Assert.True(run > 0);
		Assert.Equal(run.ToString(), TextOf("Score"));
		while (Scene == "Arcade")
			Do("wait 1");
		Assert.Equal("Game Over", Scene);
		Assert.True(int.Parse(TextOf("EndlessScore")) > run);
		// Afterwards the campaign returns at level 60 with the saved 777 plus 2000.
		Assert.Equal((60, 777 + 2000), (Game.level, Game.score));
	}
}
