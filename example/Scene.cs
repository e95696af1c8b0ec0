/*
 * Build empties the scene and creates the active camera, menu and game objects with their
 * components. It then makes the inactive collider prefabs, links them into GameManager's and
 * LevelManager's public fields, and last fills each asset field that is still null. Prefab, Child
 * and Triangle all make an object with one BoxCollider. Child nests a turned collider under a
 * parent, so a prefab and its parts stay inactive together. Program calls Build before the first
 * RunFrame, and RunFrame calls Start only then, so every field set here is already in place when
 * the scripts' Start reads it.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds what the game's Unity scene holds: the camera, the MainMenuManager and GameManager
/// objects, the inactive prefabs, and the inspector fields that the scripts read. Missing art and
/// sound are blank placeholders named after their fields.
/// </summary>
public static class Scene
{
	public static void Build()
	{
		// NewScene clears the object list, queued destroys, schedule, input and clock, so objects
		// from an earlier Build are not kept beside the new ones.
		Application.NewScene();

		GameObject camera = new GameObject("Main Camera");
		// Camera.main looks up this tag, and Car then moves this camera's x after the car while
		// the car is ahead of it and at most at _fCameraLimit.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(7f, 4.7f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<FPS>();

		// InstructionManager takes MainMenuManager from its own object, so the two must share it;
		// its menu button plays this object's AudioSource, which prints "sound click".
		GameObject menu = new GameObject("MainMenuManager");
		menu.AddComponent<MainMenuManager>();
		menu.AddComponent<LevelSelectionManager>();
		menu.AddComponent<InstructionManager>();
		menu.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };

		// Car and InstructionManager find this object by the name GameManager, and Car plays its
		// sounds through the AudioSource added below; without that AudioSource, mGameManager.audio
		// is null and the first checkpoint or wheel throws.
		GameObject game = new GameObject("GameManager");
		GameManager gameManager = game.AddComponent<GameManager>();
		LevelManager levelManager = game.AddComponent<LevelManager>();
		game.AddComponent<AudioSource>();

		GameObject square = Prefab("Square", new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f));
		GameObject plane = Prefab("Plane", new Vector3(0f, 0f, 0f), new Vector3(10f, 0.01f, 10f));
		plane.transform.position = new Vector3(0f, 0f, 1f);
		plane.transform.localScale = new Vector3(1.4f, 1f, 1.05f);
		GameObject checkOn = Prefab("CheckOn", new Vector3(0f, -0.75f, 0f), new Vector3(1f, 0.5f, 1f));
		// Car plays the checkpoint sound when its downward ray hits a collider named
		// ChekpostTrack, so this name must stay spelled as Car compares it.
		Child(checkOn, "ChekpostTrack", new Vector3(0f, 0.1f, 0f), 0f, new Vector3(1f, 0.2f, 1f));
		GameObject wheel = Prefab("Wheel", new Vector3(0f, 0f, 0f), new Vector3(0.6f, 0.6f, 0.6f));
		// Car's ray mask ~(1 << 8) skips layer 8, so the car never rests on a wheel and collects
		// it by distance instead.
		wheel.layer = 8;

		gameManager._levelManager = levelManager;
		gameManager._square = square;
		gameManager._plane = plane;
		gameManager._leftTriangle = Triangle("LeftTriangle", "InclinedPlaneLeft", -45f);
		gameManager._rightTriangle = Triangle("RightTriangle", "InclinedPlaneRight", 45f);
		levelManager._gameManager = gameManager;
		// Left inactive, it gets no Awake, Start or Update from RunFrame, and GameObject.Find
		// skips it.
		levelManager._car = new GameObject("Car");
		levelManager._car.SetActive(false);
		levelManager._checkOn = checkOn;
		levelManager._flag = Prefab("Flag", new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f));
		levelManager._nailBed = Prefab("NailBed", new Vector3(0f, 0.3f, 0f), new Vector3(1f, 0.4f, 1f));
		levelManager._square = square;
		levelManager._wheel = wheel;
		levelManager._plane = plane;
		// The file is read from the program's own folder; if it is missing, File.ReadAllText
		// throws and Build stops here.
		levelManager.xmlDefinition = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LevelDataBase.xml")));
		levelManager.arrAdsHideLevels = new int[] { 10, 20, 30 };

		foreach (MonoBehaviour behaviour in new MonoBehaviour[] { camera.GetComponent<FPS>(), gameManager, levelManager,
			menu.GetComponent<MainMenuManager>(), menu.GetComponent<LevelSelectionManager>(), menu.GetComponent<InstructionManager>() })
		{
			// This runs after every assignment above, so only the fields that are still null get
			// placeholders.
			FillPlaceholders(behaviour);
		}
	}

	/// <summary>
	/// An inactive prefab with one box collider.
	/// </summary>
	private static GameObject Prefab(string name, Vector3 centre, Vector3 size)
	{
		GameObject prefab = new GameObject(name);
		// While inactive, the prefab and its children are skipped by Find, FindGameObjectsWithTag
		// and RunFrame.
		prefab.SetActive(false);
		BoxCollider collider = prefab.AddComponent<BoxCollider>();
		collider.center = centre;
		collider.size = size;
		return prefab;
	}

	private static void Child(GameObject parent, string name, Vector3 position, float angle, Vector3 size)
	{
		GameObject child = new GameObject(name);
		// With false, the child keeps its local values under the parent, and the next lines then
		// set them.
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = position;
		child.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
		child.AddComponent<BoxCollider>().size = size;
	}

	/// <summary>
	/// A ramp: the root's box (layer 8) takes the camera's clicks, the turned slope carries the car.
	/// </summary>
	private static GameObject Triangle(string name, string slope, float angle)
	{
		GameObject triangle = Prefab(name, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f));
		// Car's ray skips layer 8, while the child slope keeps layer 0, so the car's ray lands on
		// the slope rather than on the root box.
		triangle.layer = 8;
		// At 45 degrees, a slope 1.414 long spans 1.414 × cos 45° ≈ 1 across and 1 up, from corner
		// to corner of the unit box.
		Child(triangle, slope, new Vector3(0f, 0f, 0f), angle, new Vector3(1.414f, 0.02f, 1f));
		return triangle;
	}

	private static void FillPlaceholders(MonoBehaviour behaviour)
	{
		// Only public instance fields are filled; private ones stay as the scripts set them.
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.GetValue(behaviour) != null)
			{
				continue;
			}
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Texture2D))
			{
				// Each placeholder is named after its field, so the output names it:
				// InstructionManager's null _tEraser becomes a texture named _tEraser, which its
				// eraser pointer then draws because the null check passes.
				field.SetValue(behaviour, new Texture2D(1, 1) { name = field.Name });
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				// AudioSource.Play prints the clip's name, so such a sound shows as "sound"
				// followed by the field name.
				field.SetValue(behaviour, new AudioClip { name = field.Name });
			}
			else if (field.FieldType == typeof(GUIStyle))
			{
				// The new style's normal.background stays null, so Show prints background "-" and
				// the field name as the style, such as _sMenu.
				field.SetValue(behaviour, new GUIStyle { name = field.Name });
			}
		}
	}
}
