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
		Assert.Equal((1.75f, 19f, 4, 74, 100), (arcade.speed, arcade.progress.maxValue, arcade.creationData[0], arcade.creationData[4], arcade.totalRand));
		Assert.True(Game.pause);
		Assert.StartsWith("Stone blocks", TextOf("IntroText"));
		Do("call Arcade StartAfterIntro");
		Assert.False(Game.pause);
		Assert.Null(Find("Intro"));
		Assert.Equal(("chapter1", "Lbgr2", true), (Get<SpriteRenderer>("Background").sprite.name, arcade.music.clip.name, arcade.music.isPlaying));
		Assert.Null(Find("BarbedWire"));
		Assert.Null(Find("SonicGun"));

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
		Do("tap 1 0", "wait 0.5");
		Assert.Equal((score + 50, 1f), (Game.score, Get<Slider>("Progress").value));
		Assert.Equal(new[] { 4, 4, 4, 4 }, Tiles(BlockAt(1, 0)));
		Assert.Equal(0f, BlockAt(1, 0).transform.position.y);
	}

	[Fact]
	public void FullProgressWinsTheLevel()
	{
		Begin(13);
		Game.progress = 9;
		ToSavedField(2, left, right);
		Game.arcadeCoins = 30;
		Do("tap 1 0");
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
}
