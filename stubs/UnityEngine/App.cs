// Stands in for the engine's input, screen, application, time, preferences, log and device services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Input the Player fed through Engine, as seen during the current frame.</summary>
	public static class Input
	{
		private static readonly Touch[] s_noTouches = new Touch[0];

		private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> s_downFed = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> s_upFed = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> s_upAfterFrame = new HashSet<KeyCode>();

		private static readonly LocationService s_location = new LocationService();

		private static Vector2 s_pointer;

		private static bool s_touching, s_began, s_moved, s_lifted;

		private static Touch[] s_touches = s_noTouches;

		/// <summary>One finger at most: Began, then Moved or Stationary each frame, then Ended.</summary>
		public static Touch[] touches
		{
			get { return (Touch[])s_touches.Clone(); }
		}

		public static Vector3 mousePosition
		{
			get { return new Vector3(s_pointer.x, s_pointer.y, 0f); }
		}

		public static bool GetKey(KeyCode key)
		{
			return s_held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_pressed.Contains(key);
		}

		public static LocationService location
		{
			get { return s_location; }
		}

		internal static void PointerDown(float x, float y)
		{
			s_pointer = new Vector2(x, y);
			s_touching = true;
			s_began = true;
			s_moved = false;
			s_lifted = false;
		}

		internal static void PointerMove(float x, float y)
		{
			s_pointer = new Vector2(x, y);
			s_moved = true;
		}

		internal static void PointerUp(float x, float y)
		{
			s_pointer = new Vector2(x, y);
			s_lifted = true;
		}

		internal static void KeyDown(KeyCode key)
		{
			s_downFed.Add(key);
			s_upFed.Remove(key);
		}

		internal static void KeyUp(KeyCode key)
		{
			s_upFed.Add(key);
		}

		internal static void Reset()
		{
			s_held.Clear();
			s_pressed.Clear();
			s_downFed.Clear();
			s_upFed.Clear();
			s_upAfterFrame.Clear();
			s_pointer = Vector2.zero;
			s_touching = s_began = s_moved = s_lifted = false;
			s_touches = s_noTouches;
		}

		/// <summary>Turns what was fed since the last frame into this frame's input; a key fed down and up in between is held for this one frame.</summary>
		internal static void BeginFrame()
		{
			s_held.ExceptWith(s_upAfterFrame);
			s_upAfterFrame.Clear();
			s_pressed.Clear();
			s_pressed.UnionWith(s_downFed);
			s_pressed.ExceptWith(s_held);
			s_held.UnionWith(s_downFed);
			s_downFed.Clear();
			foreach (KeyCode key in s_upFed)
			{
				if (s_pressed.Contains(key))
				{
					s_upAfterFrame.Add(key);
				}
				else
				{
					s_held.Remove(key);
				}
			}
			s_upFed.Clear();
			s_touches = s_noTouches;
			if (!s_touching)
			{
				return;
			}
			TouchPhase phase;
			if (s_began)
			{
				phase = TouchPhase.Began;
				s_began = false;
				s_moved = false;
			}
			else if (s_lifted)
			{
				phase = TouchPhase.Ended;
				s_touching = false;
				s_lifted = false;
			}
			else if (s_moved)
			{
				phase = TouchPhase.Moved;
				s_moved = false;
			}
			else
			{
				phase = TouchPhase.Stationary;
			}
			s_touches = new Touch[] { new Touch(phase, s_pointer) };
		}
	}

	/// <summary>
	/// Only phase and position are kept; Unity's Touch also carries fingerId, deltaPosition,
	/// deltaTime and tapCount, which this stub does not have.
	/// </summary>
	public struct Touch
	{
		private readonly TouchPhase m_phase;

		private readonly Vector2 m_position;

		internal Touch(TouchPhase phase, Vector2 position)
		{
			m_phase = phase;
			m_position = position;
		}

		public TouchPhase phase
		{
			get { return m_phase; }
		}

		public Vector2 position
		{
			get { return m_position; }
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
		LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightApple = 309, RightCommand = 309, LeftApple = 310, LeftCommand = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334,
		JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339,
		JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344,
		JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349
	}

	/// <summary>The size the Player set with Engine.SetScreen; orientation settings are held.</summary>
	public static class Screen
	{
		internal static int s_width = 1024;

		internal static int s_height = 768;

		internal static float s_dpi;

		private static ScreenOrientation s_orientation = ScreenOrientation.Portrait;

		private static bool s_portrait, s_portraitUpsideDown, s_landscapeLeft, s_landscapeRight;

		public static int width
		{
			get { return s_width; }
		}

		public static int height
		{
			get { return s_height; }
		}

		public static float dpi
		{
			get { return s_dpi; }
		}

		public static ScreenOrientation orientation
		{
			get { return s_orientation; }
			set { s_orientation = value; }
		}

		public static bool autorotateToPortrait
		{
			get { return s_portrait; }
			set { s_portrait = value; }
		}

		public static bool autorotateToPortraitUpsideDown
		{
			get { return s_portraitUpsideDown; }
			set { s_portraitUpsideDown = value; }
		}

		public static bool autorotateToLandscapeLeft
		{
			get { return s_landscapeLeft; }
			set { s_landscapeLeft = value; }
		}

		public static bool autorotateToLandscapeRight
		{
			get { return s_landscapeRight; }
			set { s_landscapeRight = value; }
		}
	}

	public enum ScreenOrientation
	{
		/// <summary>
		/// Only Portrait is defined here; Unity's enum also has PortraitUpsideDown, LandscapeLeft,
		/// LandscapeRight and AutoRotation, so code that names them does not compile against this
		/// stub.
		/// </summary>
		Portrait = 1
	}

	public static class Application
	{
		internal static string s_loadedLevelName;

		/// <summary>The name of the last level loaded.</summary>
		public static string loadedLevelName
		{
			get { return s_loadedLevelName ?? ""; }
		}

		/// <summary>Loads the level at the end of the frame: the old scene's objects go, the Player's builder makes the new ones.</summary>
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		/// <summary>Sets Engine.QuitRequested; the Player stops.</summary>
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		/// <summary>There is no browser: the address is only logged.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>Engine.InternetReachability: a local network by default (the game's servers run on this machine).</summary>
		public static NetworkReachability internetReachability
		{
			get { return Engine.InternetReachability; }
		}

		/// <summary>The device is set to English.</summary>
		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static RuntimePlatform platform
		{
			get { return Engine.Platform; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static string persistentDataPath
		{
			get { return Engine.PersistentDataPath; }
		}
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		/// <summary>
		/// Only these seven languages are defined, with the same numbers as Unity's enum, which has
		/// many more.
		/// </summary>
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Lithuanian = 25,
		Russian = 30,
		Spanish = 34
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WiiPlayer = 6,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		PS3 = 9,
		XBOX360 = 10,
		Android = 11,
		NaCl = 12,
		LinuxPlayer = 13,
		FlashPlayer = 15
	}

	/// <summary>Frame time: every frame lasts Engine.FrameTime, real time included.</summary>
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.FrameTime; }
		}

		public static float time
		{
			get { return Engine.frameCount * Engine.FrameTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return Engine.frameCount * Engine.FrameTime; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (Engine.frameCount - Engine.levelLoadFrame) * Engine.FrameTime; }
		}

		public static int frameCount
		{
			get { return Engine.frameCount; }
		}
	}

	/// <summary>Strings kept in the file Engine.PlayerPrefsPath (read on first use, written by Save).</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> s_values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = File.Exists(Engine.PlayerPrefsPath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PlayerPrefsPath))
						: new Dictionary<string, string>();
				}
				return s_values;
			}
		}

		internal static void Reset()
		{
			s_values = null;
		}

		/// <summary>"" for a key never set.</summary>
		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		/// <summary>
		/// In this stub, prefs reach the file only through Save; Unity also writes them when the
		/// application quits, while Application.Quit here only sets Engine.QuitRequested.
		/// </summary>
		public static void Save()
		{
			File.WriteAllText(Engine.PlayerPrefsPath, JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>Each message is one line on standard output.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + Text(message));
		}

		private static string Text(object message)
		{
			return message != null ? message.ToString() : "Null";
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Engine.DeviceUniqueIdentifier; }
		}
	}

	public static class Handheld
	{
		/// <summary>There is no video device: returns at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			return false;
		}
	}

	public enum FullScreenMovieControlMode
	{
		/// <summary>
		/// Only CancelOnInput (2) is defined; Unity's enum also has Full, Minimal and Hidden.
		/// </summary>
		CancelOnInput = 2
	}

	public enum FullScreenMovieScalingMode
	{
		/// <summary>
		/// Only AspectFill (2) is defined; Unity's enum also has None, AspectFit and Fill.
		/// </summary>
		AspectFill = 2
	}

	/// <summary>A device without location services: the user has them off, and starting fails.</summary>
	public sealed class LocationService
	{
		private LocationServiceStatus m_status = LocationServiceStatus.Stopped;

		public bool isEnabledByUser
		{
			get { return false; }
		}

		public LocationServiceStatus status
		{
			get { return m_status; }
		}

		public LocationInfo lastData
		{
			get { return new LocationInfo(); }
		}

		public void Start(float desiredAccuracyInMeters)
		{
			m_status = LocationServiceStatus.Failed;
		}

		public void Stop()
		{
			m_status = LocationServiceStatus.Stopped;
		}
	}

	public enum LocationServiceStatus
	{
		Stopped = 0,
		Initializing = 1,
		Running = 2,
		Failed = 3
	}

	/// <summary>No fix is ever had: zero.</summary>
	public struct LocationInfo
	{
		public float latitude
		{
			get { return 0f; }
		}

		public float longitude
		{
			get { return 0f; }
		}
	}
}
