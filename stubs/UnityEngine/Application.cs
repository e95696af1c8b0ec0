// Stand-in for the Unity engine (not Unity's code): the frame loop, the clock, PlayerPrefs and the
// log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>
		/// Stand-in only: set by Quit; the start's loop ends.
		/// </summary>
		public static bool quitRequested { get; private set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		/// <summary>
		/// Stand-in only: one frame. Awake on each behaviour not yet awake, Start on each not yet
		/// started, Update on all, the due Invokes and coroutines, OnGUI on all, then the frame's
		/// Destroys; the clock then moves on 1/60 s.
		/// </summary>
		public static void RunFrame()
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.mbAwake))
			{
				behaviour.mbAwake = true;
				behaviour.Call("Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.mbAwake && !b.mbStarted))
			{
				behaviour.mbStarted = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.mbStarted))
			{
				behaviour.Call("Update");
			}
			MonoBehaviour.RunScheduled();
			GUI.BeginFrame();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.mbStarted))
			{
				behaviour.Call("OnGUI");
			}
			Object.DestroyQueued();
			Input.EndFrame();
			Time.miFrame++;
		}

		/// <summary>
		/// Stand-in only: an empty scene, the clock at 0 and no input, as at the program's start.
		/// </summary>
		public static void NewScene()
		{
			GameObject.msAll.Clear();
			Object.ClearQueue();
			MonoBehaviour.ClearScheduled();
			GUI.BeginFrame();
			Input.Clear();
			Time.miFrame = 0;
			AudioListener.volume = 1f;
			quitRequested = false;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return GameObject.msAll.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	public static class Time
	{
		internal static int miFrame;

		public static float time
		{
			get { return miFrame / 60f; }
		}

		public static float deltaTime
		{
			get { return 1f / 60f; }
		}

		public static float realtimeSinceStartup
		{
			get { return time; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log " + message);
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to a file beside the program, read back at the next start.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly string msPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static readonly Dictionary<string, object> msValues = Load();

		private static Dictionary<string, object> Load()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (File.Exists(msPath))
			{
				foreach (string line in File.ReadAllLines(msPath))
				{
					string[] arrPart = line.Split('\t');
					values[arrPart[1]] = arrPart[0] == "int" ? int.Parse(arrPart[2], CultureInfo.InvariantCulture)
						: arrPart[0] == "float" ? float.Parse(arrPart[2], CultureInfo.InvariantCulture) : (object)arrPart[2];
				}
			}
			return values;
		}

		public static void Save()
		{
			File.WriteAllLines(msPath, msValues.Select(pair => (pair.Value is int ? "int" : pair.Value is float ? "float" : "string")
				+ "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
		}

		public static void DeleteAll()
		{
			msValues.Clear();
		}

		private static T Get<T>(string key, T missing)
		{
			return msValues.TryGetValue(key, out object value) && value is T ? (T)value : missing;
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static string GetString(string key)
		{
			return Get(key, string.Empty);
		}

		public static void SetInt(string key, int value)
		{
			msValues[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			msValues[key] = value;
		}

		public static void SetString(string key, string value)
		{
			msValues[key] = value;
		}
	}
}
