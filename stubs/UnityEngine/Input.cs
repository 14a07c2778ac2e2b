// Stand-in for the Unity engine: input as the host program sets it (gamepad, mouse, touches, tilt).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public override string ToString() { return "Touch " + fingerId + " " + phase + " at " + position; }
	}

	public static class Input
	{
		private static string[] joystickNames = new string[0];
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly HashSet<string> buttonsDown = new HashSet<string>();
		private static readonly List<Touch> touchList = new List<Touch>();
		private static bool mouseDown;
		private static bool mouseHeld;

		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// This gives exactly GetAxis, whereas Unity's GetAxis smooths keyboard axes and only
		/// GetAxisRaw returns the unsmoothed value.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		/// <summary>
		/// Only button 0 can be pressed, and a Click counts as held for just one frame; Unity also
		/// reports buttons 1 and 2 and holds a button until it is released.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		// What the host program sets.
		public static void SetJoystickNames(params string[] names) { joystickNames = names; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
		public static void Click(Vector3 position)
		{
			mousePosition = position;
			mouseDown = mouseHeld = true;
		}
		public static void AddTouch(Vector2 position)
		{
			touchList.Add(new Touch { fingerId = touchList.Count, position = position, phase = TouchPhase.Began });
		}
		public static void ReleaseTouches()
		{
			for (int i = 0; i < touchList.Count; i++) touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Ended };
		}

		internal static void Reset()
		{
			joystickNames = new string[0];
			axes.Clear();
			buttonsDown.Clear();
			touchList.Clear();
			mouseDown = mouseHeld = false;
			mousePosition = acceleration = Vector3.zero;
		}

		// A press lasts one frame; a began touch becomes stationary and an ended one goes.
		internal static void EndFrame()
		{
			buttonsDown.Clear();
			mouseDown = mouseHeld = false;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++)
				if (touchList[i].phase == TouchPhase.Began) touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
		}
	}
}
