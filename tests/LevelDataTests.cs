/*
 * LoadLevel is run directly for levels 0 to 50, and each level must make one car, one flag and at
 * least one plane clone. A listed level started through the selection must show its number and
 * hide the banner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelDataTests : GameTest
{
	[Fact]
	public void EveryLevelBuildsOneCarOneFlagAndGround()
	{
		LevelManager levelManager = (LevelManager)GameObject.Find("GameManager").GetComponent("LevelManager");
		for (int i = 0; i <= 50; i++)
		{
			// Clearing the clones and running a frame first lets the queued destructions take
			// effect, so earlier levels' clones are not counted.
			Game.DestroyAllClones();
			Application.RunFrame();
			levelManager.LoadLevel(i);
			string[] arrName = Clones();
			Assert.Equal(1, arrName.Count(n => n == "Car(Clone)"));
			Assert.Equal(1, arrName.Count(n => n == "Flag(Clone)"));
			Assert.Contains("Plane(Clone)", arrName);
		}
	}

	[Fact]
	public void AListedLevelHidesTheBanner()
	{
		StartLevel(10);
		Assert.Equal("10", Record("_sLevelLabel").content);
		Assert.Equal(1, Printed("external Hide_Banner_Ads"));
	}
}
