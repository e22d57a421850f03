// Stand-in for the Unity engine's immediate-mode GUI: the controls answer a click that the host
// placed at a point inside their rect (the first control hit takes it), and the labels drawn in the
// last pass are kept with their colour.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>The point the host clicks at during the next frame, in GUI coordinates.</summary>
		public static Vector2? click;
		internal static bool used;
		public static readonly List<KeyValuePair<string, Color>> labels = new List<KeyValuePair<string, Color>>();

		static bool Hit(Rect r)
		{
			if (used || click == null || !r.Contains(click.Value)) return false;
			used = true;
			return true;
		}

		public static bool Button(Rect position, string text) { return Hit(position); }

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			return Hit(position) ? (int)((click.Value.x - position.x) / (position.width / texts.Length)) : selected;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Hit(position) ? leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue) : value;
		}

		public static void Label(Rect position, string text) { labels.Add(new KeyValuePair<string, Color>(text, color)); }
		public static void Box(Rect position, string text) { }
	}
}
