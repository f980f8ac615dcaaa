// Stand-in for Unity's immediate-mode GUI and Gizmos: no drawing; text fields give back their text.
namespace UnityEngine
{
	public static partial class GUI
	{
		public static Color color = Color.white;
		public static string TextField(Rect position, string text) { return text; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// Never reports a click; Unity returns true in the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public static partial class GUILayout
	{
		public static void Label(string text) { }
		public static bool Button(string text) { return false; }
	}

	public static partial class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
