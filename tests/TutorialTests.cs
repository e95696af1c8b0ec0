/*
 * The tutorial is opened from the menu at 712, 427. It is tested with its scripted taps, with no
 * taps, where it taps by itself, and with taps outside the highlighted block.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// Each column is paired with the row at the same index, giving thirteen taps. Some cells, such
	/// as 9, 4, are tapped more than once.
	/// </summary>
	private static readonly int[] marrColumn = { 3, 4, 5, 5, 6, 6, 7, 9, 9, 9, 10, 11, 12 };
	private static readonly int[] marrRow = { 4, 5, 6, 6, 5, 5, 4, 4, 4, 4, 4, 4, 4 };

	[Fact]
	public void TheThirteenScriptedTapsBringTheCarToTheFlag()
	{
		Click(712, 427);
		// The hint covers column 3, row 5 of a 14 by 10.6 grid over the 782 by 587 screen: x = 3 *
		// 782 / 14.
		Assert.Equal(new Rect(3 * 782 / 14f, 5 * 587 / 10.6f, 782 / 14f, 587 / 10.6f), Record("Tap here").rect);
		for (int i = 0; i < 13; i++)
		{
			ClickCell(marrColumn[i], marrRow[i]);
			Run("wait 1");
		}
		Run("wait 6");
		Assert.True(Drawn("Tutorial completed"));
		Assert.True(CarPosition.x > 13f);
		Assert.Equal(1, Printed("sound _aChekPoint"));
		Assert.Equal(14, Game._iNumOfColoumnsInLevel);
		Assert.Equal(1, Game._iNumOfCheckPoint);
	}

	[Fact]
	public void WithNoTapsTheOverlayWarnsAndTapsByItself()
	{
		Click(712, 427);
		// After 2.1 seconds without a tap, the warning shows, and the car has not moved.
		Run("wait 2.1");
		Assert.True(Drawn("Tap the highlighted block"));
		Assert.Equal(0.5f, CarPosition.x);
		Run("wait 4");
		Assert.Equal(1, Game._iEnableRectArea);
		Assert.False(Drawn("Tap the highlighted block"));
		Run("wait 90");
		Assert.True(Drawn("Tutorial completed"));
	}

	[Fact]
	public void ATapElsewherePlacesNothingAndMenuReturnsToTheMainMenu()
	{
		Click(712, 427);
		// Taps on cells other than the highlighted one place nothing and leave the tutorial at its
		// first step.
		ClickCell(4, 5);
		ClickCell(3, 5);
		Run("wait 1");
		Assert.Equal(0, Game._iEnableRectArea);
		Assert.DoesNotContain("LeftTriangle(Clone)", Clones());
		Assert.Equal(0.5f, CarPosition.x);
		Click(65, 30);
		Assert.True(Drawn("_tMainMenu"));
		Assert.False(Drawn("Tap here"));
		Assert.Empty(Clones());
	}
}
