// Stand-in for Unity's value types and immediate-mode GUI: nothing is painted, each thing drawn is kept
// in Host.drawn as a line of its kind, its place (GUI.matrix's translation applied), text and alpha.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3();
		public static readonly Vector3 one = new Vector3(1, 1, 1);
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion { public static readonly Quaternion identity; }

	public struct Matrix4x4
	{
		internal Vector3 translation;

		/// <summary>
		/// Keeps only the position and drops rotation and scale, unlike Unity, which builds the
		/// full transform matrix.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 position, Quaternion q, Vector3 scale) { return new Matrix4x4 { translation = position }; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}

	public struct Color
	{
		public static readonly Color white = new Color(1, 1, 1, 1);
		public float a;

		/// <summary>
		/// Only alpha is stored and r, g and b are ignored, unlike Unity's Color, which keeps all
		/// four channels.
		/// </summary>
		public Color(float r, float g, float b, float a) { this.a = a; }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public class Texture2D : Object { }

	public enum ScaleMode { StretchToFill }

	public class RectOffset { public int left, right, top, bottom; }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public RectOffset border = new RectOffset();

		// Lines of 20 px, with 8 px a character.
		public float CalcHeight(GUIContent content, float width) { return 20 * Math.Max(1, (float)Math.Ceiling(content.text.Length * 8 / width)); }
	}

	public class GUISkin
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string name)
		{
			if (!styles.ContainsKey(name))
				styles[name] = new GUIStyle();
			return styles[name];
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		public static int depth;

		/// <summary>
		/// The style and the scale mode are ignored, and only the matrix's translation moves the
		/// rect, unlike Unity, where the style sets the look and the whole GUI.matrix applies.
		/// </summary>
		public static void Box(Rect r, string text, GUIStyle style = null) { Draw("Box", text, r); }
		public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", text, r); }
		public static void DrawTexture(Rect r, Texture2D image, ScaleMode mode = ScaleMode.StretchToFill) { Draw("Texture", image.name, r); }

		internal static void Draw(string kind, string text, Rect? r = null)
		{
			if (r != null)
				kind += " " + N(r.Value.x + matrix.translation.x) + "," + N(r.Value.y + matrix.translation.y) + " " + N(r.Value.width) + "x" + N(r.Value.height);
			Host.drawn.Add(kind + " \"" + text + "\" a=" + N(color.a));
		}

		static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
	}

	// Layout is not worked out: each control is listed in the order drawn.
	public static class GUILayout
	{
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static void Label(string text) { GUI.Draw("Label", text); }
		public static void Box(string text, GUIStyle style) { GUI.Draw("Box", text); }

		public static bool Button(string text, GUIStyle style = null)
		{
			GUI.Draw("Button", text);
			return text == Host.click;
		}

		public static float HorizontalSlider(float value, float min, float max)
		{
			GUI.Draw("Slider " + ++Host.slider, value.ToString(CultureInfo.InvariantCulture));
			return Host.slider == Host.dragged ? Math.Max(min, Math.Min(max, Host.dragValue)) : value;
		}
	}
}
