// Stand-in for the Unity engine (textures, materials, renderers, GUI): a plain replacement, not Unity itself.
// GUI draws nothing: it keeps each call of the frame, and a control is pressed when the pointer is released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		/// <summary>
		/// The format and mipmap arguments are ignored here. Unity creates the texture in that
		/// format, with mip levels when mipmap is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// Rows from the bottom, as Unity keeps them.
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			var block = new Color[blockWidth * blockHeight];
			for(int j = 0; j < blockHeight; j++)
				System.Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			if(x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new System.ArgumentException("Texture2D.SetPixels: out of bounds");
			for(int j = 0; j < blockHeight; j++)
				System.Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
		}
		public void Apply() { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState();
		public TextAnchor alignment;
		/// <summary>
		/// This gives a blank style here. Unity looks up a style of that name in the current GUI
		/// skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName) { return new GUIStyle(); }
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font = new Font();
	}

	public static class GUI
	{
		public class Call
		{
			public string kind, text;
			public Rect rect;
			public bool on;
			public override string ToString() { return kind + " " + rect + " \"" + text.Replace("\n", "\\n") + "\"" + (on ? " on" : ""); }
		}

		public static Color color = Color.white;
		internal static List<Call> calls = new List<Call>();
		public static List<Call> lastFrame = new List<Call>();
		internal static bool used;

		static void Add(string kind, Rect rect, string text, bool on) { calls.Add(new Call { kind = kind, rect = rect, text = text, on = on }); }
		static string NameOf(Texture t) { return t ? t.name ?? "" : ""; }
		static bool Pressed(Rect rect) {
			if(used || !Input.GetMouseButtonUp(0) || !rect.Contains(Input.guiPointer)) return false;
			return used = true;
		}

		public static void Label(Rect rect, string text, GUIStyle style) { Add("Label", rect, text, false); }
		public static void Box(Rect rect, string text, GUIStyle style) { Add("Box", rect, text, false); }
		public static void DrawTexture(Rect rect, Texture image) { Add("DrawTexture", rect, NameOf(image), false); }
		public static bool Button(Rect rect, string text, GUIStyle style) { Add("Button", rect, text, false); return Pressed(rect); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { Add("Button", rect, NameOf(image), false); return Pressed(rect); }
		public static bool Toggle(Rect rect, bool value, string text, GUIStyle style) {
			Add("Toggle", rect, text, value);
			return Pressed(rect) ? !value : value;
		}
		public static int Toolbar(Rect rect, int selected, string[] texts, GUIStyle style) {
			float w = rect.width / texts.Length;
			int result = selected;
			for(int i = 0; i < texts.Length; i++) {
				var segment = new Rect(rect.x + i * w, rect.y, w, rect.height);
				Add("Toolbar", segment, texts[i], i == selected);
				if(Pressed(segment)) result = i;
			}
			return result;
		}
	}
}
