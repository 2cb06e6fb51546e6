// Stand-in for the engine's immediate-mode GUI: controls answer the start's click or typing in the frame
// they are drawn, and every label, button, texture and text a frame draws is kept for the start to print.
// Each frame calls OnGUI for a layout event, then for a repaint event, which answers clicks and draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum EventType { Layout, Repaint }

	/// <summary>The event that the running OnGUI call handles.</summary>
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
	}

	/// <summary>A skin asset: its custom styles are made on first ask, as the asset would hold them.</summary>
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle textField = new GUIStyle { name = "textfield" };
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle { name = styleName };
			return s;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		static GUISkin currentSkin = new GUISkin();
		/// <summary>The skin in use; setting null puts back the default skin, as the engine does.</summary>
		public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? new GUISkin(); } }
		internal static Vector2? click;
		static Vector2? typeAt;
		static string typed;

		/// <summary>What the last frame drew, one line an item, in drawing order.</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();
		static List<string> drawing = new List<string>();

		/// <summary>Types text into the text field under a GUI point (top-left origin) in the next frame.</summary>
		public static void Type(Vector2 at, string text) { typeAt = at; typed = text; }

		internal static void Reset() { Drawn = new List<string>(); drawing = new List<string>(); click = typeAt = null; color = Color.white; skin = new GUISkin(); }

		internal static void BeginFrame()
		{
			Drawn = drawing = new List<string>();
			pendingType = typeAt;
			pendingText = typed;
			typeAt = null;
		}
		static Vector2? pendingType;
		static string pendingText;

		static string Name(Texture t) { return t == null ? "(none)" : "[" + (t.name ?? "texture") + "]"; }
		static bool Repainting { get { return Event.current.type == EventType.Repaint; } }
		static void Keep(string kind, Rect r, string what) { if (Repainting) drawing.Add(kind + " " + r + " " + what); }
		static bool Clicked(Rect r) { return Repainting && click.HasValue && r.Contains(click.Value); }

		public static bool Button(Rect r, string text) { return Button(r, text, skin.button); }
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Keep("button", r, "\"" + text + "\"" + (style != null && style.normal.background != null ? " " + Name(style.normal.background) : ""));
			return Clicked(r);
		}
		public static bool Button(Rect r, Texture image) { return Button(r, image, skin.button); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { Keep("button", r, Name(image)); return Clicked(r); }
		public static bool RepeatButton(Rect r, string text, GUIStyle style) { return Button(r, text, style); }

		public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
		{
			Keep("toggle", r, "\"" + text + "\" " + value);
			return Clicked(r) ? !value : value;
		}

		public static void Label(Rect r, string text) { Keep("label", r, "\"" + text + "\""); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, text); }
		public static void Label(Rect r, Texture image) { Keep("label", r, Name(image)); }
		public static void Box(Rect r, string text) { Keep("box", r, "\"" + text + "\""); }

		public static void DrawTexture(Rect r, Texture image) { Keep("texture", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float imageAspect) { DrawTexture(r, image); }
		public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { Keep("texture", r, Name(image) + " uv " + texCoords); }

		public static string TextField(Rect r, string text) { return TextField(r, text, -1, skin.textField); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style)
		{
			if (pendingType.HasValue && r.Contains(pendingType.Value)) text = pendingText;
			if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			Keep("textfield", r, "\"" + text + "\"");
			return text;
		}

		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue)
		{
			if (Clicked(r)) value = leftValue + (click.Value.x - r.x) / r.width * (rightValue - leftValue);
			Keep("slider", r, value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}
	}
}
