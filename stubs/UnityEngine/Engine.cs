// Stand-in for the Unity engine: Time, PlayerPrefs, Application, Screen, Input, Physics, Debug and the other static services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
	}

	// Keys are kept in the file that TRAMPGAME_PREFS names (default: playerprefs.txt in the working folder).
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;
		static string FilePath => Environment.GetEnvironmentVariable("TRAMPGAME_PREFS") ?? "playerprefs.txt";
		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return prefs;
			}
		}
		/// <summary>Forgets the keys in memory, so that the next read loads the file again, as a new start of the game does.</summary>
		public static void Reload() => prefs = null;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static int GetInt(string key, int defaultValue = 0) =>
			Prefs.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static void DeleteKey(string key) => Prefs.Remove(key);
		public static void DeleteAll() => Prefs.Clear();
		public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, WebGLPlayer }
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel => UnityHost.activeScene;
		public static void Quit() { UnityHost.quitRequested = true; PlayerPrefs.Save(); }
		/// <summary>
		/// Only logs the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
	public struct Resolution {
		public int width, height, refreshRate;
		public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
	}
	public static class Screen {
		public static bool fullScreen = true;
		public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
		public static Resolution[] resolutions = {
			new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
		public static Resolution currentResolution = resolutions[1];
		public static int width => currentResolution.width;
		public static int height => currentResolution.height;
		/// <summary>
		/// Screen.width and height change at once here, while Unity makes the switch only when the
		/// frame ends; no window is resized.
		/// </summary>
		public static void SetResolution(int width, int height, FullScreenMode mode) {
			currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
			fullScreenMode = mode;
			fullScreen = mode != FullScreenMode.Windowed;
		}
	}

	public enum CursorMode { Auto, ForceSoftware }
	public static class Cursor {
		public static Texture2D current;
		/// <summary>
		/// The hotspot and mode are ignored; only the texture is kept.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => current = texture;
	}
	public static class QualitySettings { public static int vSyncCount = 1; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public enum KeyCode { None, Space, A, B, D, G, H, I, J, K, L, N, P, Q, R, T, U, Y, LeftArrow, RightArrow, Escape }
	// What the host says the player does this frame.
	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetMouseButtonDown(int button) => mouseDown[button];
		public static bool GetMouseButton(int button) => mouseHeld[button];
		public static bool GetMouseButtonUp(int button) => mouseUp[button];
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}
	// A ray from the camera through a screen point hits the nearest collider under that point of the world.
	public static class Physics {
		/// <summary>
		/// The ray's direction is ignored: the hit is the collider the host finds at the ray's
		/// origin, and the hit point is that origin, where Unity casts along the direction and
		/// reports where the ray meets the collider.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { point = ray.origin, collider = UnityHost.Hit(ray.origin) };
			return hit.collider;
		}
	}
}
