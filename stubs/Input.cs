// Stands in for Unity's Input (keys, mouse, touches, axes) fed by the host: held states are set from outside, per-frame Down/Up and touch phases are worked out at the start of each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, D = 100, E, H = 104, J = 106, N = 110, P = 112, Q, S = 115, W = 119,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), frameHeld = new HashSet<KeyCode>(), keyDown = new HashSet<KeyCode>(), keyUp = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseWasHeld = new bool[3], mouseFrameHeld = new bool[3];
		static List<Touch> hostTouches = new List<Touch>();
		static Touch[] frameTouches = new Touch[0];
		static Vector3 hostMouse;

		/// <summary>Screen pixels, y from the bottom. While fingers touch, it follows the first one, as Unity's mouse simulation with touches does.</summary>
		public static Vector3 mousePosition { get; private set; }
		/// <summary>The device tilt (gyroscope steering); set by the host.</summary>
		public static Vector3 acceleration { get; set; }
		public static int touchCount => frameTouches.Length;
		public static Touch GetTouch(int index) => frameTouches[index];

		public static bool GetKey(KeyCode key) => frameHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keyDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keyUp.Contains(key);

		public static bool GetMouseButton(int button) => mouseFrameHeld[button];
		public static bool GetMouseButtonDown(int button) => mouseFrameHeld[button] && !mouseWasHeld[button];
		public static bool GetMouseButtonUp(int button) => !mouseFrameHeld[button] && mouseWasHeld[button];

		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
			if (axisName == "Vertical") return Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		static float Axis(KeyCode neg, KeyCode neg2, KeyCode pos, KeyCode pos2)
			=> (GetKey(pos) || GetKey(pos2) ? 1f : 0f) - (GetKey(neg) || GetKey(neg2) ? 1f : 0f);

		// ---- Host side ----

		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetMouseButton(int button, bool down) => mouseHeld[button] = down;
		public static void SetMousePosition(Vector3 position) => hostMouse = position;
		/// <summary>The fingers now on the screen (fingerId and position; the phase is worked out by BeginFrame).</summary>
		public static void SetTouches(IEnumerable<Touch> fingers) => hostTouches = new List<Touch>(fingers);

		/// <summary>Called by the engine loop before Update: turns held-state changes into this frame's Down/Up and touch phases.</summary>
		public static void BeginFrame()
		{
			keyDown.Clear(); keyUp.Clear();
			foreach (KeyCode k in held) if (!frameHeld.Contains(k)) keyDown.Add(k);
			foreach (KeyCode k in frameHeld) if (!held.Contains(k)) keyUp.Add(k);
			frameHeld.Clear(); frameHeld.UnionWith(held);

			var last = new Dictionary<int, Touch>();
			foreach (Touch t in frameTouches) if (t.phase != TouchPhase.Ended) last[t.fingerId] = t;
			var now = new List<Touch>();
			foreach (Touch t in hostTouches)
			{
				Touch n = t;
				if (last.TryGetValue(t.fingerId, out Touch before))
				{
					n.deltaPosition = t.position - before.position;
					n.phase = n.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
					last.Remove(t.fingerId);
				}
				else { n.deltaPosition = Vector2.zero; n.phase = TouchPhase.Began; }
				now.Add(n);
			}
			foreach (Touch gone in last.Values) { Touch e = gone; e.phase = TouchPhase.Ended; e.deltaPosition = Vector2.zero; now.Add(e); }
			frameTouches = now.ToArray();

			for (int b = 0; b < 3; b++) { mouseWasHeld[b] = mouseFrameHeld[b]; mouseFrameHeld[b] = mouseHeld[b]; }
			mousePosition = hostMouse;
			if (frameTouches.Length > 0)
			{
				mousePosition = frameTouches[0].position;
				mouseFrameHeld[0] |= hostTouches.Count > 0;
			}
		}
	}
}
