// Stand-in for the Unity engine's input and time: the host sets the mouse, the touches and the
// keys for each frame, and the loop sets the game time, a fixed step a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public float radius { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static bool mouseButtonDown;
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/** Set by the host for the frame */
		public static Vector3 mousePosition { get; set; }

		/** Set by the host for the frame */
		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		/** Presses mouse button 0 for the next frame */
		public static void PressMouseButton()
		{
			mouseButtonDown = true;
		}

		/** Presses a key for the next frame */
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		/** Lets go of what was pressed for one frame; touches stay as the host set them */
		public static void EndFrame()
		{
			mouseButtonDown = false;
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}
}
