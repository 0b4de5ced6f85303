// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUISkin, GUIStyle and Texture. A plain
// replacement: a button answers true when the frame's tap lies in its rect, and nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
	}

	public enum ScaleMode { ScaleAndCrop }

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle (string styleName) {
			return Array.Find (customStyles, style => style.name == styleName);
		}
	}

	public static class GUI {
		public delegate void WindowFunction (int id);

		public static GUISkin skin = new GUISkin ();
		// The buttons drawn in this frame, by label and rect on the screen.
		public static List<string> drawn = new List<string> ();
		static Vector2 origin;

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) {
		}

		public static bool Button (Rect position, Texture image) {
			return Clicked (position, image == null ? "" : image.name);
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			return Clicked (position, text + style.name);
		}

		static bool Clicked (Rect position, string label) {
			position.x += origin.x;
			position.y += origin.y;
			drawn.Add (label + " " + position);
			return Engine.tap != null && position.Contains (Engine.tap.Value);
		}

		// Runs the window's function with its controls placed relative to the window.
		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
			origin = new Vector2 (clientRect.x, clientRect.y);
			func (id);
			origin = new Vector2 ();
			return clientRect;
		}
	}
}
