// Stand-in for UnityEngine.Input: the host sets the mouse, keys and touches; "down"/"up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B = 98, C = 99, D = 100, Menu = 319 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static readonly List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		/// <summary>Host: press or release a mouse button at a screen point, for the next frame.</summary>
		public static void SetMouse(int button, bool down, Vector3 position)
		{
			mousePosition = position;
			if (down && !mouse[button]) mouseDown[button] = true;
			if (!down && mouse[button]) mouseUp[button] = true;
			mouse[button] = down;
		}

		/// <summary>Host: press or release a key for the next frame.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && keys.Add(key)) keysDown.Add(key);
			if (!down) keys.Remove(key);
		}

		/// <summary>Host: the touches of the next frame (cleared after it).</summary>
		public static void SetTouches(params Touch[] t) { touchList.Clear(); touchList.AddRange(t); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			touchList.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear();
			for (int i = 0; i < 3; i++) mouse[i] = false;
			mousePosition = Vector3.zero;
		}
	}
}
