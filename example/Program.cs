using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: a 782 x 587 screen, the scene, then frames run on commands read one a line from
/// standard input until it ends or the game quits. PlayerPrefs are saved at the end.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Screen.SetResolution(782, 587, false);
		Scene.Build();
		Application.RunFrame();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// click X Y, drag X Y1 Y2, key NAME, wait SECONDS, show; points in pixels from the top-left.
	/// </summary>
	public static void Run(string command)
	{
		string[] arrWord = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (arrWord.Length == 0)
		{
			return;
		}
		switch (arrWord[0])
		{
			case "click":
				Mouse(Number(arrWord[1]), Number(arrWord[2]), true);
				Mouse(Number(arrWord[1]), Number(arrWord[2]), false);
				break;
			case "drag":
				for (int i = 0; i <= 5; i++)
				{
					Mouse(Number(arrWord[1]), Number(arrWord[2]) + (Number(arrWord[3]) - Number(arrWord[2])) * i / 5f, true);
				}
				Mouse(Number(arrWord[1]), Number(arrWord[3]), false);
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(arrWord[1]));
				Frame();
				break;
			case "wait":
				for (int i = 0; i < Math.Round(Number(arrWord[1]) * 60f); i++)
				{
					Frame();
				}
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command " + arrWord[0]);
				break;
		}
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static void Mouse(float x, float y, bool held)
	{
		Input.SetMouse(x, Screen.height - y, held);
		Frame();
	}

	private static void Frame()
	{
		if (!Application.quitRequested)
		{
			Application.RunFrame();
		}
	}

	private static void Show()
	{
		foreach (GUIRecord record in GUI.records)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#},{2:0.#} {3:0.#}x{4:0.#} \"{5}\" style {6} background {7}",
				record.kind, record.rect.x, record.rect.y, record.rect.width, record.rect.height, record.content, record.style ?? "-", record.background ?? "-"));
		}
		Console.WriteLine(Position("camera", Camera.main.transform.position));
		foreach (GameObject clone in GameObject.FindGameObjectsWithTag("Clone"))
		{
			Console.WriteLine(Position("clone " + clone.name, clone.transform.position));
		}
	}

	private static string Position(string name, Vector3 position)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##},{2:0.##},{3:0.##}", name, position.x, position.y, position.z);
	}
}
