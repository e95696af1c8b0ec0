// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI calls, recorded each frame
// so that the start can print the screen, and the assets that they draw.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleToFit
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public Vector2 contentOffset;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// Stand-in only: one GUI call of a frame, with its rect on the screen.
	/// </summary>
	public class GUIRecord
	{
		public string kind;
		public Rect rect;
		public string content;
		public string style;
		public string background;
	}

	public static class GUI
	{
		private static readonly List<Rect> msGroups = new List<Rect>();
		private static bool mbClickUsed;
		public static Color color = new Color(1f, 1f, 1f, 1f);

		/// <summary>
		/// Stand-in only: the calls of the last frame, in order.
		/// </summary>
		public static readonly List<GUIRecord> records = new List<GUIRecord>();

		internal static void BeginFrame()
		{
			records.Clear();
			msGroups.Clear();
			mbClickUsed = false;
		}

		/// <summary>
		/// True in the frame of a release when the press and the release both fell inside the
		/// button and the open groups; the first button that takes a click uses it up.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect rect = Record("button", position, text, style);
			if (mbClickUsed || !Input.GetMouseButtonUp(0) || !Inside(rect, Input.pressPosition) || !Inside(rect, Input.mousePosition))
			{
				return false;
			}
			mbClickUsed = true;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			Record("label", position, text, null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", position, text, style);
		}

		public static void Label(Rect position, Texture image)
		{
			Record("label", position, image == null ? null : image.name, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, image == null ? null : image.name, null);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		public static void BeginGroup(Rect position)
		{
			msGroups.Add(Offset(position));
		}

		public static void EndGroup()
		{
			msGroups.RemoveAt(msGroups.Count - 1);
		}

		private static Rect Offset(Rect rect)
		{
			if (msGroups.Count == 0)
			{
				return rect;
			}
			Rect group = msGroups[msGroups.Count - 1];
			return new Rect(rect.x + group.x, rect.y + group.y, rect.width, rect.height);
		}

		private static Rect Record(string kind, Rect position, string content, GUIStyle style)
		{
			Rect rect = Offset(position);
			records.Add(new GUIRecord
			{
				kind = kind,
				rect = rect,
				content = content,
				style = style == null ? null : style.name,
				background = style == null || style.normal.background == null ? null : style.normal.background.name
			});
			return rect;
		}

		private static bool Inside(Rect rect, Vector3 mousePosition)
		{
			Vector2 point = new Vector2(mousePosition.x, Screen.height - mousePosition.y);
			return rect.Contains(point) && msGroups.TrueForAll(group => group.Contains(point));
		}
	}
}
