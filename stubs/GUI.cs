// Stands in for Unity's immediate-mode GUI (GUI, GUIStyle, GUISkin, TextAnchor, Texture, Texture2D, GUIText): draws nothing, records every control of the frame's OnGUI pass and answers clicks the host gives.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, LowerCenter = 7 }

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public float fixedHeight { get; set; }
		public float fixedWidth { get; set; }
		public int fontSize { get; set; }
		public static GUIStyle none { get; } = new GUIStyle();
	}

	public class GUISkin : Object
	{
		public GUIStyle box { get; } = new GUIStyle();
		public GUIStyle button { get; } = new GUIStyle();
		public GUIStyle horizontalSlider { get; } = new GUIStyle();
		public GUIStyle horizontalSliderThumb { get; } = new GUIStyle();
		public GUIStyle label { get; } = new GUIStyle();
		public GUIStyle verticalScrollbar { get; } = new GUIStyle();
		public GUIStyle verticalScrollbarThumb { get; } = new GUIStyle();
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
	}

	/// <summary>A text drawn on screen by its object (legacy GUI element); only its values are kept.</summary>
	public class GUIText : Behaviour
	{
		Material _material;
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public string text { get; set; }
		// Unity hands out the font's material when none is set; here a fresh one is made on first use.
		public Material material => _material ??= new Material();
	}

	public static class GUI
	{
		static GUISkin _skin, _defaultSkin;
		static List<Drawn> _pass = new List<Drawn>();
		static string _clickText, _clickTexture;
		static Vector2? _clickAt;

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		// Setting null goes back to the default skin, as in Unity.
		public static GUISkin skin { get => _skin ?? (_defaultSkin ??= new GUISkin { name = "DefaultSkin" }); set => _skin = value; }

		public static void Box(Rect position, string text) => Box(position, text, skin.box);
		public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, text, null);

		public static bool Button(Rect position, string text) => Button(position, text, skin.button);
		public static bool Button(Rect position, string text, GUIStyle style) => Clicked(Record("Button", position, text, null), text, null);
		public static bool Button(Rect position, Texture image) => Button(position, image, skin.button);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Record("Button", position, null, image), null, image);

		// Unity answers true on every frame the button is held; a host click holds it for one pass.
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Clicked(Record("RepeatButton", position, null, image), null, image);

		public static void DrawTexture(Rect position, Texture image) => Record("Texture", position, null, image);

		public static void Label(Rect position, string text) => Record("Label", position, text, null);

		public static bool Toggle(Rect position, bool value, string text)
		{
			Drawn d = Record("Toggle", position, text, null);
			if (Clicked(d, text, null)) value = !value;
			d.Value = value ? "on" : "off";
			return value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Drawn d = Record("Slider", position, null, null);
			if (d.Enabled && _clickAt.HasValue && position.Contains(_clickAt.Value))
			{
				value = leftValue + (_clickAt.Value.x - position.x) / position.width * (rightValue - leftValue);
				ClearClick();
			}
			d.Value = value.ToString("0.###", CultureInfo.InvariantCulture);
			return value;
		}

		// ---- Host side: what the last pass drew, and a click for the next pass ----

		/// <summary>One control drawn by an OnGUI pass.</summary>
		public class Drawn
		{
			public string Kind, Text, Texture, Value;
			public Rect Rect;
			public bool Enabled;
			public override string ToString()
			{
				string what = Texture != null ? " [" + Texture + "]" : Text != null ? " \"" + Text + "\"" : "";
				string r = string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", Rect.x, Rect.y, Rect.width, Rect.height);
				return Kind + what + (Value != null ? " = " + Value : "") + " " + r + (Enabled ? "" : " disabled");
			}
		}

		/// <summary>The controls of the last finished OnGUI pass, in drawing order.</summary>
		public static IReadOnlyList<Drawn> Records { get; private set; } = new List<Drawn>();

		/// <summary>The first enabled Button, RepeatButton or Toggle with this text answers true in the next pass.</summary>
		public static void ClickText(string text) { ClearClick(); _clickText = text; }
		/// <summary>The first enabled Button or RepeatButton showing a texture of this name answers true in the next pass.</summary>
		public static void ClickTexture(string textureName) { ClearClick(); _clickTexture = textureName; }
		/// <summary>A click at a GUI point (y from the top): the first enabled Button, RepeatButton, Toggle or slider holding it reacts in the next pass.</summary>
		public static void ClickAt(float x, float y) { ClearClick(); _clickAt = new Vector2(x, y); }

		public static void BeginPass()
		{
			_pass = new List<Drawn>();
			enabled = true;
			color = Color.white;
			depth = 0;
			_skin = null;
		}

		public static void EndPass()
		{
			Records = _pass;
			ClearClick();
		}

		static void ClearClick() { _clickText = _clickTexture = null; _clickAt = null; }

		static Drawn Record(string kind, Rect position, string text, Texture image)
		{
			var d = new Drawn { Kind = kind, Rect = position, Text = text, Texture = image == null ? null : image.name ?? "", Enabled = enabled };
			_pass.Add(d);
			return d;
		}

		static bool Clicked(Drawn d, string text, Texture image)
		{
			if (!d.Enabled) return false;
			bool hit = (_clickText != null && text != null && string.Equals(_clickText, text, StringComparison.OrdinalIgnoreCase))
				|| (_clickTexture != null && image != null && _clickTexture == image.name)
				|| (_clickAt.HasValue && d.Rect.Contains(_clickAt.Value));
			if (hit) ClearClick();
			return hit;
		}
	}
}
