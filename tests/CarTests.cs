/*
 * These tests play a level from start to end: StartLevel opens it from the selection, Build places
 * tiles as a player would, and Run("wait …") lets the car drive. They then check the GUI records,
 * the printed sound lines, the clones that remain, the score label and the camera or car position.
 * Each test starts from the empty PlayerPrefs and fresh scene that GameTest sets up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
	[Fact]
	public void FilledGapsFinishTheLevelWithTheWheelInTheScore()
	{
		StartLevel(1);
		// Build turns the first empty cell from L to S with 1 + (1 - 0 + 3) % 3 = 2 clicks. Each
		// later square takes one click, since the next empty cell takes the last shape.
		Build((3, 4, 'S'), (4, 4, 'S'), (5, 4, 'S'));
		Run("wait 16");
		Assert.True(Drawn("_tLevelCompleted"));
		Assert.Equal(1, Printed("sound _aWheel"));
		// The wheel sound played once, but no wheel clone is left at the end.
		Assert.DoesNotContain("Wheel(Clone)", Clones());
		Assert.Equal(1, Printed("sound _aGameComplete"));
		// 3 shapes and 1 wheel on 14 columns: 3 * 2000 + 10000 - (3 - 14) * 4000.
		Assert.Equal("60000", Record("_sScoreLabel").content);
		Assert.Equal(7f, Camera.main.transform.position.x);
	}

	[Fact]
	public void AnOpenGapEndsTheGame()
	{
		StartLevel(1);
		Run("wait 4");
		Assert.True(Drawn("_tOver"));
		Assert.Equal(1, Printed("sound _aGameOver"));
		// The car starts at 0.5 and stays short of column 3, where the filled-gap test puts its
		// first square.
		Assert.True(CarPosition.x < 3.2f);
	}

	[Fact]
	public void ARoadARowAboveTheFlagEndsTheGame()
	{
		StartLevel(2);
		Build((10, 3, 'R'), (11, 3, 'S'), (12, 3, 'S'));
		// Only the last three clones are checked, in placement order. R takes 1 + (2 + 3) % 3 = 3
		// clicks from the start, and the first S after it takes 1 + (1 - 2 + 3) % 3 = 3.
		Assert.Equal(new[] { "RightTriangle(Clone)", "Square(Clone)", "Square(Clone)" }, Clones().Skip(Clones().Length - 3).ToArray());
		Run("wait 16");
		Assert.True(Drawn("_tOver"));
		Assert.False(Drawn("_tLevelCompleted"));
		// The car passes column 12, yet the level is lost, not completed.
		Assert.True(CarPosition.x > 12.9f);
	}

	[Fact]
	public void TheCameraFollowsTheCarOverATwoScreenLevelUpToTheLastGround()
	{
		StartLevel(7);
		// Build runs frames until a cell is on screen. For column 20, the camera x must reach 20 +
		// 7.5 - 13.4 = 14.1 first.
		Build((6, 5, 'L'), (8, 6, 'S'), (9, 5, 'R'), (20, 4, 'R'), (21, 4, 'S'), (22, 3, 'R'), (24, 3, 'S'));
		Run("wait 30");
		Assert.True(Drawn("_tLevelCompleted"));
		Assert.InRange(Camera.main.transform.position.x, 20.9f, 21f);
	}
}
