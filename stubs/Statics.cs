// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Cursor, Debug, Application,
// Resources and Physics. Their state is set and stepped by the host side (Host.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Engine statics (Time, Input, Screen, Physics and the rest) whose fields the host sets, steps
	/// and resets: deltaTime follows the host's step, Input's Down and Up sets last one frame, and
	/// raycasts test boxes built from collider transforms.
	/// </summary>
	public static class Time
	{
		static float scale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return Host.step * scale; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		internal static void Reset() { scale = 1f; fixedDeltaTime = 0.02f; }
	}

	public enum KeyCode { None, Alpha0, B, C, Comma, G, H, I, J, K, L, LeftShift, O, P, RightShift, Space, V, X, Y, Z }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseDown = new HashSet<int>();
		internal static string typed = "";
		internal static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static string inputString { get { return typed; } }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }

		// Down and Up states, and the text typed, last one frame
		internal static void EndFrame()
		{
			buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear(); mouseDown.Clear();
			typed = "";
		}
		internal static void Reset()
		{
			EndFrame();
			axes.Clear(); buttons.Clear(); keys.Clear();
			mouse = Vector3.zero;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		static Resolution current = new Resolution { width = 1280, height = 720 };
		public static bool fullScreen;
		public static Resolution currentResolution { get { return current; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			current = new Resolution { width = width, height = height };
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		internal static int level;
		public static int loadedLevel { get { return level; } }
		// the host builds scene n at the end of the frame
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		// as Unity does before it quits: OnApplicationQuit to every script
		public static void Quit() { Host.quit = true; Host.Print("Application.Quit"); Host.Broadcast("OnApplicationQuit", null); }
		/// <summary>
		/// Only prints in this stub; Unity opens the URL in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Load(path); }
		/// <summary>
		/// Does nothing in this stub; Unity frees assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Physics
	{
		internal static readonly HashSet<long> ignored = new HashSet<long>();
		internal static long Pair(int a, int b) { return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a; }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.Add(Pair(layer1, layer2));
			else ignored.Remove(Pair(layer1, layer2));
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Cast(ray.origin, ray.direction, out hitInfo, distance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Cast(origin, direction, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(origin, direction, out hitInfo, distance, layerMask); }

		// the nearest active collider whose box (position, scale), or mesh from its front, the ray enters
		// within the distance; a ray that starts inside a box does not hit it
		static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Host.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				foreach (Box b in Boxes(c))
				{
					float t;
					if (Enter(b, origin, d, out t) && t <= distance && t < best && Dot(d, b.normal) <= 0)
					{
						best = t;
						hit.collider = c;
						hit.distance = t;
					}
				}
			}
			return hit.collider != null;
		}
		static bool Enter(Box b, Vector3 o, Vector3 d, out float enter)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			enter = 0;
			for (int i = 0; i < 3; i++)
			{
				float org = Axis(o, i), dir = Axis(d, i), lo = Axis(b.lo, i), hi = Axis(b.hi, i);
				if (Math.Abs(dir) < 1e-9)
				{
					if (org < lo || org > hi) return false;
					continue;
				}
				float t1 = (lo - org) / dir, t2 = (hi - org) / dir;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmin <= 0) return false;
			enter = tmin;
			return true;
		}

		// what of a collider is solid: a box its box (position, scale), solid on every side; a mesh one
		// thin box a triangle, solid and hit from the side it faces (normal) only
		internal struct Box
		{
			public Vector3 lo, hi, normal;
			internal static Box Of(Collider c)
			{
				Vector3 p = c.transform.position, s = c.transform.lossyScale;
				Vector3 h = new Vector3(Math.Abs(s.x * c.size.x) / 2, Math.Abs(s.y * c.size.y) / 2, Math.Abs(s.z * c.size.z) / 2);
				return new Box { lo = p - h, hi = p + h };
			}
		}
		internal static IEnumerable<Box> Boxes(Collider c)
		{
			MeshCollider m = c as MeshCollider;
			if (m != null) return m.Triangles();
			return new[] { Box.Of(c) };
		}
		internal static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	}
}
