/*
 * The main menu is checked over its first frames, and the printed lines count ad and purchase
 * requests and quit calls. GameTest sets the purchase status to "false", and one test turns it to
 * "true" before clicking Remove Ads.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstSecondShowsTheMainMenuAndRequestsTheBannerAndAFullScreenAd()
	{
		Run("wait 1");
		Assert.True(Drawn("_tMainMenu") && Drawn("_tMainMenuBG"));
		Assert.True(Drawn("_stylePlayButton") && Drawn("_sHelp") && Drawn("_styleSoundOn") && Drawn("_sRemoveAds"));
		// In the first second, one banner request and one full-screen request are made.
		Assert.Equal(1, Printed("external Show_Banner_Bottom_Ads"));
		Assert.Equal(1, Printed("external Show_FullScreen_Ads"));
	}

	[Fact]
	public void PlayOpensTheLevelSelectionAndSoundTogglesTheVolume()
	{
		// The sound button at 730, 225 toggles AudioListener.volume between 0 and 1.
		Click(730, 225);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Drawn("_styleSoundOff"));
		Click(730, 225);
		Assert.Equal(1f, AudioListener.volume);
		Click(678, 330);
		Assert.True(Drawn("_tLevelSelectionBG"));
		Assert.False(Drawn("_tMainMenu"));
	}

	[Fact]
	public void EscapeInTheMainMenuAsksToQuitAndTheLoopEnds()
	{
		Run("key Escape");
		float fTime = Time.time;
		Run("wait 1");
		Assert.Equal(1, Printed("external ApplicationQuit"));
		Assert.True(Application.quitRequested);
		// Once the quit is requested, the wait advances no game time.
		Assert.Equal(fTime, Time.time);
	}

	[Fact]
	public void EscapeOnTheCreditsGoesBackToTheMenuWithoutQuitting()
	{
		MainMenuManager menu = (MainMenuManager)GameObject.Find("MainMenuManager").GetComponent("MainMenuManager");
		// The credits are opened by setting the field, and the short wait lets them draw.
		menu._bCreditVisible = true;
		Run("wait 0.1");
		Assert.True(Drawn("_tCreditBG"));
		Run("key Escape");
		Assert.False(menu._bCreditVisible);
		Assert.Equal(0, Printed("external ApplicationQuit"));
		Assert.True(Drawn("_tMainMenu"));
	}

	[Fact]
	public void RemoveAdsUnpaidLeavesTheAdsOn()
	{
		Click(700, 32);
		Assert.Equal(1, Printed("external InAppNonConsumable 1"));
		// An unpaid purchase saves nothing, so GetString gives its empty default.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("AdsRemoved"));
		Assert.Equal(0, Printed("external Hide_Banner_Ads"));
		Run("wait 0.1");
		Assert.True(Drawn("_sRemoveAds"));
	}

	[Fact]
	public void RemoveAdsPaidSavesItHidesTheAdsAndNoFullScreenAdFollows()
	{
		ExternalInterfaceHandler.Instance._sPurchaseStatus = "true";
		Run("wait 1");
		Click(700, 32);
		Assert.Equal("True", PlayerPrefs.GetString("AdsRemoved"));
		Assert.Equal(1, Printed("external Hide_Banner_Ads"));
		Assert.Equal(1, Printed("external Hide_FullScreen_Ads"));
		Assert.False(Drawn("_sRemoveAds"));
		// The 21-second wait goes past the 20-second ad spacing. Pausing later still asks for no
		// full-screen ad, and the count stays at the first-second one.
		Run("wait 21");
		StartLevel(1);
		Click(65, 30);
		Run("wait 2");
		Assert.True(Game._bPause);
		Assert.Equal(1, Printed("external Show_FullScreen_Ads"));
	}

	[Fact]
	public void FullScreenAdsComeAtMostOnceIn20Seconds()
	{
		StartLevel(1);
		Run("wait 5");
		Assert.True(Game._bGameOver);
		// The single request so far is the one from the first second, made before this game over.
		Assert.Equal(1, Printed("external Show_FullScreen_Ads"));
		Run("wait 16");
		Click(518, 350);
		Assert.False(Game._bGameOver);
		Run("wait 5");
		Assert.True(Game._bGameOver);
		// Sixteen more seconds pass before the retry at 518, 350, so the second game over brings
		// the second ad.
		Assert.Equal(2, Printed("external Show_FullScreen_Ads"));
	}
}
