/*
 * The in-game panels are tested: pause, resume, restart, quit confirmation, game over, level
 * complete and the game-completed panel, plus the frame-rate label. Keys and clicks at fixed
 * screen points open and close them, and the tests read the car position, the clones, the GUI
 * records and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class PanelTests : GameTest
{
	[Fact]
	public void SpaceEscapeAndThePauseButtonPauseAndPlayResumes()
	{
		Run("wait 21");
		StartLevel(1);
		Run("key Space");
		float fX = CarPosition.x;
		Run("wait 1");
		Assert.True(Drawn("_tPauseMenuPopUp"));
		// While paused, the car does not move.
		Assert.Equal(fX, CarPosition.x);
		Click(145, 150);
		Assert.False(Drawn("_tPauseMenuPopUp"));
		Assert.True(CarPosition.x > fX);
		Click(65, 30);
		Run("wait 1");
		Assert.True(Drawn("_tPauseMenuPopUp"));
		Assert.Equal(2, Printed("external Show_FullScreen_Ads"));
		// Escape closes the pause popup, a second Escape pauses again, and no quit is requested.
		Run("key Escape");
		Assert.False(Drawn("_tPauseMenuPopUp"));
		Run("key Escape");
		Run("wait 1");
		Assert.True(Drawn("_tPauseMenuPopUp"));
		Assert.Equal(0, Printed("external ApplicationQuit"));
	}

	[Fact]
	public void RAndRestartReloadTheLevel()
	{
		StartLevel(1);
		// One click on an empty cell places a left ramp. R reloads the level: the tile is gone,
		// and the car is back at 0.5.
		ClickCell(3, 4);
		Run("wait 1");
		Run("key R");
		Assert.DoesNotContain("LeftTriangle(Clone)", Clones());
		Assert.Equal(0.5f, CarPosition.x);
		ClickCell(3, 4);
		Run("key Space");
		Run("wait 1");
		// The restart button at 220, 75 in the pause popup reloads like R.
		Click(220, 75);
		Assert.DoesNotContain("LeftTriangle(Clone)", Clones());
		Assert.False(Drawn("_tPauseMenuPopUp"));
		Assert.True(CarPosition.x < 0.6f);
	}

	[Fact]
	public void PauseSoundTogglesAndMenuAsksBeforeLeaving()
	{
		StartLevel(1);
		Run("key Space");
		Run("wait 1");
		// The pause sound button at 68, 67 toggles the volume like the menu's.
		Click(68, 67);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Drawn("_sPauseSoundOff"));
		Click(68, 67);
		Assert.Equal(1f, AudioListener.volume);
		Click(75, 230);
		Assert.True(Drawn("_tQuit"));
		Click(485, 385);
		Assert.False(Drawn("_tQuit") || Drawn("_tPauseMenuPopUp"));
		Run("key Space");
		Run("wait 1");
		Click(75, 230);
		Click(325, 385);
		Assert.True(Drawn("_tMainMenu"));
		Assert.Empty(Clones());
	}

	[Fact]
	public void GameOverRetryReloadsAndMenuReturnsToTheMainMenu()
	{
		StartLevel(1);
		Run("wait 5");
		Click(518, 350);
		Assert.False(Drawn("_tOver"));
		Assert.True(CarPosition.x < 0.6f);
		Run("wait 5");
		Click(278, 350);
		Assert.True(Drawn("_tMainMenu"));
		Assert.Empty(Clones());
	}

	[Fact]
	public void LevelCompleteSavesTheScoreAndTrophiesAndRetryAndNextLoadTheLevels()
	{
		StartLevel(1);
		Build((3, 4, 'S'), (4, 4, 'S'), (5, 4, 'S'));
		Run("wait 16");
		// The score of 60000 becomes the high score and earns three trophies, saved per level.
		Assert.Equal(60000, PlayerPrefs.GetInt("Level1HighScore"));
		Assert.Equal(3, GUI.records.FindAll(r => r.content == "_tTrophy").Count);
		Assert.Equal(3, PlayerPrefs.GetInt("Level1TrophyCount"));
		// Retry at 200, 345 reloads level 1. Next at 545, 405 loads level 2, and LevelPlayed
		// becomes 1.
		Click(200, 345);
		Assert.False(Drawn("_tLevelCompleted"));
		Assert.Equal("1", Record("_sLevelLabel").content);
		Assert.True(CarPosition.x < 0.6f);
		Build((3, 4, 'S'), (4, 4, 'S'), (5, 4, 'S'));
		Run("wait 16");
		Click(545, 405);
		Assert.Equal("2", Record("_sLevelLabel").content);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
	}

	[Fact]
	public void FinishingLevelFiftyShowsTheGameCompletedPanel()
	{
		PlayerPrefs.SetInt("LevelPlayed", 49);
		Click(678, 330);
		Click(710, 440);
		Click(710, 440);
		Run("wait 1");
		// Level 50 sits at 222 + 90 * 4 = 582 and 142 + 100 * 9 = 1042. After paging 800 pixels
		// down, it is at 242.
		Click(582, 242);
		Assert.Equal("50", Record("_sLevelLabel").content);
		Build((3, 3, 'S'), (4, 3, 'L'), (5, 4, 'L'), (6, 5, 'L'), (7, 6, 'L'), (8, 7, 'S'), (9, 6, 'R'), (10, 5, 'R'), (11, 5, 'S'), (12, 4, 'R'));
		Run("wait 10");
		Assert.True(Drawn("_tGameCompleted"));
		Assert.False(Drawn("_tLevelCompleted"));
	}

	[Fact]
	public void TheFpsLabelShowsTheFrameRate()
	{
		Run("wait 0.4");
		// The label is found by its rect at 200, 460. It reads 0.000 after 0.4 seconds and 60.000
		// after 0.7 more.
		Assert.Equal("0.000", GUI.records.Find(r => r.rect.x == 200f && r.rect.y == 460f).content);
		Run("wait 0.7");
		Assert.Equal("60.000", GUI.records.Find(r => r.rect.x == 200f && r.rect.y == 460f).content);
	}
}
