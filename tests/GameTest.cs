using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does: a 782 x 587 screen, the scene, one frame, empty
/// PlayerPrefs; what the game prints is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter mConsole = Console.Out;
	protected readonly StringWriter mOutput = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(mOutput);
		PlayerPrefs.DeleteAll();
		ExternalInterfaceHandler.Instance._sPurchaseStatus = "false";
		Screen.SetResolution(782, 587, false);
		Scene.Build();
		Application.RunFrame();
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
	}

	protected static GameManager Game
	{
		get { return (GameManager)GameObject.Find("GameManager").GetComponent("GameManager"); }
	}

	protected static void Run(string command)
	{
		Program.Run(command);
	}

	/// <summary>
	/// A click, then one frame, so that the screen shows what the click did.
	/// </summary>
	protected static void Click(float x, float y)
	{
		Program.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", x, y));
		Application.RunFrame();
	}

	/// <summary>
	/// Clicks the cell of a level column and row (0 at the top) where the camera shows it now.
	/// </summary>
	protected static void ClickCell(int column, int row, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			Click((column + 7.5f - Camera.main.transform.position.x) * 55.86f, (row + 1.45f) * 55.9f);
		}
	}

	/// <summary>
	/// Tiles (L left ramp, S square, R right ramp) placed as a player does, each once the camera
	/// shows its cell: an empty cell takes the last shape, and each further click on it turns it
	/// to the next of L, S, R.
	/// </summary>
	protected static void Build(params (int column, int row, char shape)[] tiles)
	{
		int iLast = 0;
		foreach ((int column, int row, char shape) tile in tiles)
		{
			for (int i = 0; i < 1800 && tile.column + 7.5f - Camera.main.transform.position.x > 13.4f; i++)
			{
				Application.RunFrame();
			}
			int iShape = "LSR".IndexOf(tile.shape);
			ClickCell(tile.column, tile.row, 1 + (iShape - iLast + 3) % 3);
			iLast = iShape;
		}
	}

	/// <summary>
	/// Play, then level n of the selection's first page, opened by LevelPlayed where it is locked.
	/// </summary>
	protected static void StartLevel(int level)
	{
		if (PlayerPrefs.GetInt("LevelPlayed") < level - 1)
		{
			PlayerPrefs.SetInt("LevelPlayed", level - 1);
		}
		Click(678, 330);
		Click(222 + 90 * ((level - 1) % 5), 142 + 100 * ((level - 1) / 5));
	}

	protected static bool Drawn(string name)
	{
		return GUI.records.Exists(r => r.content == name || r.style == name);
	}

	protected static GUIRecord Record(string name)
	{
		return GUI.records.Find(r => r.content == name || r.style == name);
	}

	protected static string[] Clones()
	{
		return GameObject.FindGameObjectsWithTag("Clone").Select(o => o.name).ToArray();
	}

	protected static Vector3 CarPosition
	{
		get { return GameObject.Find("Car(Clone)").transform.position; }
	}

	protected int Printed(string line)
	{
		return mOutput.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}
}
