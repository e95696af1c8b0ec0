/*
 * These tests cover tile placing, undo and erase through cell clicks, HUD buttons and keys. They
 * check the clone names and positions, and the score labels and trophies at the end of level 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// The last clone found by tag is taken as the newest tile.
	/// </summary>
	private static GameObject LastClone()
	{
		return GameObject.FindGameObjectsWithTag("Clone").Last();
	}

	[Fact]
	public void ClicksCycleATileAndTheNextEmptyCellTakesTheLastShape()
	{
		StartLevel(1);
		// Clicks on one cell cycle it L, S, R and back to L.
		foreach (string shape in new[] { "LeftTriangle(Clone)", "Square(Clone)", "RightTriangle(Clone)", "LeftTriangle(Clone)", "Square(Clone)" })
		{
			ClickCell(3, 4);
			Assert.Equal(shape, LastClone().name);
		}
		ClickCell(4, 4);
		Assert.Equal("Square(Clone)", LastClone().name);
		// A tile in column 4, row 4 has its centre at 4.5, 4.5.
		Assert.Equal(4.5f, LastClone().transform.position.x);
		Assert.Equal(4.5f, LastClone().transform.position.y);
	}

	[Fact]
	public void TheHudRowPlacesNothingAndZAndUndoRemoveTheLastTile()
	{
		StartLevel(1);
		int iCount = Clones().Length;
		// A click in the HUD row at y 20 places no tile.
		Click(195, 20);
		Assert.Equal(iCount, Clones().Length);
		ClickCell(3, 4);
		Run("key Z");
		Assert.Equal(iCount, Clones().Length);
		ClickCell(4, 4);
		Assert.Equal(iCount + 1, Clones().Length);
		// The undo button at 355, 30 removes the last tile, as Z does.
		Click(355, 30);
		Assert.Equal(iCount, Clones().Length);
	}

	[Fact]
	public void EraseRemovesATileAndCostsInTheScoreButNotTheHighScore()
	{
		PlayerPrefs.SetInt("Level1HighScore", 60000);
		StartLevel(1);
		Build((3, 4, 'S'), (4, 4, 'S'));
		// The erase button at 430, 30 stays on, with its eraser drawn, until one tile is erased.
		Click(430, 30);
		Assert.True(Drawn("_sEraseHighLighted") && Drawn("_tEraser"));
		ClickCell(4, 4);
		Assert.Equal(1, Clones().Count(n => n == "Square(Clone)"));
		Assert.False(Drawn("_tEraser"));
		ClickCell(4, 4);
		ClickCell(5, 4);
		Run("wait 16");
		// 3 shapes, 1 wheel and 1 erase on 14 columns: 3 * 2000 + 10000 - (3 - 14 + 1) * 4000.
		Assert.Equal("56000", Record("_sScoreLabel").content);
		Assert.Equal("60000", Record("_sHighScoreLabel").content);
		Assert.False(Drawn("_tHighScore"));
		Assert.Equal(60000, PlayerPrefs.GetInt("Level1HighScore"));
	}

	[Fact]
	public void ErasesThatDriveTheScoreFarBelowZeroEarnNoTrophy()
	{
		StartLevel(1);
		Build((3, 4, 'S'), (4, 4, 'S'), (5, 4, 'S'));
		// Each round places a tile at 10, 2, erases it and places it again, adding one erase: 25
		// in all.
		for (int i = 0; i < 25; i++)
		{
			ClickCell(10, 2);
			Click(430, 30);
			ClickCell(10, 2);
		}
		Run("wait 16");
		// 60000 - 25 * 4000 of a best 38000: -105 percent.
		Assert.Equal("-40000", Record("_sScoreLabel").content);
		Assert.False(Drawn("_tTrophy"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1TrophyCount"));
	}
}
