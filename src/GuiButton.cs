using UnityEngine;

/// <summary>
/// A button for a rect already in screen pixels.
/// </summary>
public static class GuiButton {

	public static bool Button(Rect position, string text, GUIStyle style)
	{
		return GUI.Button(position, text, style);
	}
}
