/*
 * Checks single game rules on fixed data: how a tile quarter counts matching neighbours, how block
 * kinds are drawn from weights, and which checkpoint a game over falls back to.
 */
using System.Linq;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void EachQuarterMeetsItsOwnNeighbourTiles()
	{
		Begin(19);
		ToSavedField(1, new[] { 0, 0, 4, 6 }, new[] { 0, 1, 1, 0, 2, 2, 2, 2 }, new[] { 1, 0, 1, 0, 1, 1, 1, 1 }, new[] { 1, 1, 1, 0, 0, 0, 0, 0 },
			new[] { 1, 2, 1, 0, 4, 4, 4, 4 }, new[] { 2, 0, 4, 6 }, new[] { 2, 1, 1, 0, 3, 3, 3, 3 });
		BlockControll[] around = { BlockAt(0, 1), BlockAt(2, 1), BlockAt(1, 2), BlockAt(1, 0) };
		// Neighbour n gets colours 10(n+1) to 10(n+1)+3, so left holds 10 to 13, right 20 to 23,
		// upper 30 to 33 and lower 40 to 43, and no two tiles share a colour.
		for (int n = 0; n < 4; n++)
			for (int k = 0; k < 4; k++)
				around[n].GetComponent<TileCreator>().tile[k].GetComponent<TileDetector>().tileColor = 10 * (n + 1) + k;
		TileDetector[] center = BlockAt(1, 1).GetComponent<TileCreator>().tile.Select(t => t.GetComponent<TileDetector>()).ToArray();
		// Left, right, upper and lower tiles that each quarter meets.
		int[][] meets = { new[] { 11, 32 }, new[] { 20, 33 }, new[] { 13, 40 }, new[] { 22, 41 } };
		for (int k = 0; k < 4; k++)
			for (int color = 10; color < 44; color++)
			{
				center[k].tileColor = color;
				Assert.Equal(meets[k].Contains(color) ? 1 : 0, center[k].CheckContact(1, 1, k));
			}
		// With the left and upper tiles both set to 32, quarter 0 counts 2; then a dropping left
		// block and a kind 4 upper block count nothing.
		around[0].GetComponent<TileCreator>().tile[1].GetComponent<TileDetector>().tileColor = 32;
		center[0].tileColor = 32;
		Assert.Equal(2, center[0].CheckContact(1, 1, 0));
		around[0].drop = true;
		around[2].type = 4;
		Assert.Equal(0, center[0].CheckContact(1, 1, 0));
	}

	[Fact]
	public void BlockKindFollowsTheWeights()
	{
		Begin(20);
		ToSavedField(1, new[] { 0, 0, 4, 6 });
		Arcade arcade = Arcade.arcade;
		for (int kind = 1; kind <= 8; kind++)
		{
			arcade.creationData = new int[12];
			// A kind's weight sits at index kind + 3, so when it equals totalRand every draw
			// returns that kind.
			arcade.creationData[kind + 3] = arcade.totalRand = 3;
			Assert.Equal(kind, BlockAt(0, 0).GetBlockType());
		}
		arcade.creationData = new[] { 4, 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0 };
		arcade.totalRand = 2;
		Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 100).Select(i => BlockAt(0, 0).GetBlockType()).Distinct().OrderBy(k => k));
	}

	[Fact]
	public void GameOverGoesBackToTheCheckpoint()
	{
		Begin(21);
		Do("call Fader LoadNextLevel Game Over");
		GameOver over = Get<GameOver>("GameOver");
		// Levels 1 to 24 fall back to 1, 25 to 49 to 25, and 50 onwards to 50, checked on each
		// side of both boundaries.
		foreach ((int level, int checkpoint) in new[] { (1, 1), (24, 1), (25, 25), (49, 25), (50, 50), (94, 50) })
		{
			Game.level = level;
			over.GoToMenu();
			Assert.Equal(checkpoint, Game.level);
		}
	}
}
