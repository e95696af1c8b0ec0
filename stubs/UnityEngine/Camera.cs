// Stand-in for the Unity engine (not Unity's code): an orthographic camera, the screen, and the
// input that the start sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = obj.GetComponent<Camera>();
					if (camera != null)
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// A ray along the camera's forward axis from the point of its plane under the screen point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float fHalfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 offset = new Vector3((position.x / Screen.width * 2f - 1f) * fHalfWidth, (position.y / Screen.height * 2f - 1f) * orthographicSize, 0f);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;

		public static int width { get; private set; }

		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode
	{
		Space,
		Escape,
		R,
		Z
	}

	public struct Touch
	{
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> msKeys = new HashSet<KeyCode>();
		private static bool mbHeld;
		private static bool mbWasHeld;

		/// <summary>
		/// Pixels from the bottom-left of the screen.
		/// </summary>
		public static Vector3 mousePosition { get; private set; }

		internal static Vector3 pressPosition { get; private set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return msKeys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mbHeld && !mbWasHeld;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mbHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !mbHeld && mbWasHeld;
		}

		/// <summary>
		/// Stand-in only: the pointer and whether the left button is held, for the next frame.
		/// </summary>
		public static void SetMouse(float x, float y, bool held)
		{
			mousePosition = new Vector3(x, y, 0f);
			if (held && !mbWasHeld)
			{
				pressPosition = mousePosition;
			}
			mbHeld = held;
		}

		/// <summary>
		/// Stand-in only: a key that is down in the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			msKeys.Add(key);
		}

		internal static void EndFrame()
		{
			mbWasHeld = mbHeld;
			msKeys.Clear();
		}

		internal static void Clear()
		{
			mbHeld = false;
			mbWasHeld = false;
			msKeys.Clear();
			mousePosition = new Vector3(0f, 0f, 0f);
		}
	}
}
