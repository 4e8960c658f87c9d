// Stands in for Unity's engine: the immediate-mode GUI. Controls react to the current Event (a button is
// pressed by a MouseUp inside its rect, the mouse point taken back through GUI.matrix); during Repaint each
// control adds what it shows to Engine.Drawn ("button: ..", "label: ..", "texture: ..", "textarea: ..").
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleLeft = 3 }

	public class Font : Object
	{
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		static GUIStyle _none;
		public static GUIStyle none { get { if (_none == null) _none = new GUIStyle(); return _none; } }

		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public TextAnchor alignment;
		public float fixedWidth;

		// text metrics of a plain 16 px font: glyphs 0.55 of the size wide, lines 1.2 of it high; no word wrap
		internal Vector2 CalcSize(GUIContent content)
		{
			string t = content == null || content.text == null ? "" : content.text;
			int longest = 0, lines = 1, run = 0;
			foreach (char c in t)
			{
				if (c == '\n') { lines++; run = 0; } else run++;
				if (run > longest) longest = run;
			}
			float w = fixedWidth > 0f ? fixedWidth : longest * 16f * 0.55f;
			return new Vector2(w, lines * 16f * 1.2f);
		}
	}

	public static class GUILayoutUtility
	{
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			Vector2 size = style.CalcSize(content);
			return new Rect(0, 0, size.x, size.y);
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		// back to the defaults: before each OnGUI call and on Engine.Reset
		internal static void Clear()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
		}

		static bool Repaint { get { Event e = Event.current; return e != null && e.type == EventType.Repaint; } }
		static void Draw(string what) { if (Repaint) Engine.Drawn.Add(what); }

		// a MouseUp inside the rect, the mouse point mapped back through GUI.matrix
		static bool Released(Rect position)
		{
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseUp) return false;
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(e.mousePosition.x, e.mousePosition.y, 0f));
			return position.Contains(new Vector2(p.x, p.y));
		}

		static string Shown(string text, GUIStyle style)
		{
			if ((text == null || text.Trim().Length == 0) && style != null && style.normal.background != null)
				return "[" + style.normal.background.name + "]";
			return text;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button: " + Shown(text, style));
			return Released(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Draw("toggle: " + Shown(text, style) + (value ? " [x]" : " [ ]"));
			return Released(position) ? !value : value;
		}

		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label: " + text); }

		public static void DrawTexture(Rect position, Texture image)
		{
			// a see-through draw (a fade) shows its alpha
			Draw("texture: " + (image != null ? image.name : "") + (color.a < 1f ? " a=" + color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : ""));
		}

		public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text, -1, style); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			Draw("textarea: " + text);
			return text;
		}

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return PasswordField(position, password, maskChar, -1, style); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			Draw("password: " + new string(maskChar, password == null ? 0 : password.Length));
			return password;
		}

		// no control takes keyboard focus here, so names are not kept
		public static void SetNextControlName(string name) { }
		public static string GetNameOfFocusedControl() { return ""; }
	}
}
