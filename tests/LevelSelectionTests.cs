/*
 * The level selection is driven by screen clicks, a drag and keys, and each check reads the GUI
 * records of the level buttons. The open/locked backgrounds follow PlayerPrefs LevelPlayed, and
 * the paging buttons move the buttons' y.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
	/// <summary>
	/// Returns the first button record whose text is the level number, or null if none is drawn.
	/// </summary>
	private static GUIRecord Level(int level)
	{
		return GUI.records.Find(r => r.kind == "button" && r.content == level.ToString());
	}

	[Fact]
	public void OnlyLevelsUpToOnePastTheLastPlayedAreOpen()
	{
		Click(678, 330);
		Assert.Equal("_tUnlock", Level(1).background);
		Assert.Equal("_tLock", Level(2).background);
		// The click falls on locked level 2 (x 222 + 90 * 1). The selection stays, and no level is
		// built.
		Click(312, 142);
		Assert.True(Drawn("_tLevelSelectionBG"));
		Assert.Empty(Clones());
		PlayerPrefs.SetInt("LevelPlayed", 5);
		// The wait lets the buttons redraw with LevelPlayed 5, so levels up to 6 open.
		Run("wait 0.1");
		Assert.Equal("_tUnlock", Level(6).background);
		Assert.Equal("_tLock", Level(7).background);
	}

	[Fact]
	public void ALevelsSavedTrophiesAreDrawnOnIt()
	{
		PlayerPrefs.SetInt("Level3TrophyCount", 2);
		Click(678, 330);
		Rect level = Level(3).rect;
		Assert.Equal(2, GUI.records.Count(r => r.content == "_tTrophy"));
		Assert.All(GUI.records.Where(r => r.content == "_tTrophy"), r => Assert.True(r.rect.x >= level.x && r.rect.x < level.x + level.width));
	}

	[Fact]
	public void DownAndUpPageBetweenTheFirstAndTheLastPage()
	{
		Click(678, 330);
		float fTop = Level(1).rect.y;
		Click(710, 440);
		Click(710, 440);
		// The third click on the down arrow adds no offset. The buttons end 800 pixels up, with
		// down disabled.
		Click(710, 440);
		Run("wait 1");
		Assert.True(Drawn("_sDisableDown"));
		Assert.Equal(fTop - 800, Level(1).rect.y);
		Click(710, 140);
		Click(710, 140);
		Run("wait 2");
		Assert.True(Drawn("_sDisableUp"));
		Assert.Equal(fTop, Level(1).rect.y);
	}

	[Fact]
	public void ADragPagesToo()
	{
		Click(678, 330);
		float fTop = Level(1).rect.y;
		// The drag moves the buttons up by about 400 pixels, within 15 either way.
		Run("drag 400 450 250");
		Run("wait 1");
		Assert.True(Drawn("_sEnableUp"));
		Assert.InRange(Level(1).rect.y, fTop - 415, fTop - 385);
	}

	[Fact]
	public void MenuAndEscapeGoBackToTheMainMenu()
	{
		Click(678, 330);
		Click(87, 82);
		Assert.True(Drawn("_tMainMenu"));
		Click(678, 330);
		Run("key Escape");
		Assert.True(Drawn("_tMainMenu"));
		Assert.False(Drawn("_tLevelSelectionBG"));
		// Escape in the selection goes back to the menu and never requests a quit.
		Assert.Equal(0, Printed("external ApplicationQuit"));
	}

	[Fact]
	public void AClickOnAnOpenLevelStartsIt()
	{
		StartLevel(1);
		Assert.False(Drawn("_tLevelSelectionBG"));
		Assert.Equal("1", Record("_sLevelLabel").content);
		Assert.Contains("Car(Clone)", Clones());
	}
}
