// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, PlayerPrefs (a file in the device's data folder),
// SystemInfo, Screen, Input (state set by play/'s typed commands) and AndroidJavaClass/Object (a device stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float fixedDeltaTime = EngineHost.FrameStep;

		public static float deltaTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static float time { get; private set; }

		public static float unscaledTime { get; private set; }

		/// <summary>
		/// In this stub it advances by the frame step in Tick, like unscaledTime; Unity measures it
		/// in real wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }

		public static float fixedTime { get; internal set; }

		public static int frameCount { get; private set; }

		internal static void Tick(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
			realtimeSinceStartup += step;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void Log(object message, Object context) => Log(message);

		public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);

		public static void LogWarning(object message, Object context) => LogWarning(message);

		public static void LogError(object message) => Console.WriteLine("[error] " + message);

		public static void LogError(object message, Object context) => LogError(message);

		public static void LogException(Exception exception) => Console.WriteLine("[exception] " + exception);

		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		public static string persistentDataPath => EngineHost.DataPath;

		/// <summary>
		/// The same folder as persistentDataPath in this stub; in Unity dataPath is the game's own
		/// data folder, apart from the persistent one.
		/// </summary>
		public static string dataPath => EngineHost.DataPath;

		/// <summary>
		/// Always Android in this stub, whatever machine it runs on; Unity reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static bool isPlaying => true;

		/// <summary>
		/// A fixed value in this stub; Unity returns the version set in the project's player
		/// settings.
		/// </summary>
		public static string version => "1.0";

		public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

		public static void Quit()
		{
			EngineHost.SendToAll("OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> values;

		static string loadedFrom;

		static Dictionary<string, string[]> Values
		{
			get
			{
				string file = Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string[]>>(File.ReadAllText(file)) : new Dictionary<string, string[]>();
				}
				return values;
			}
		}

		static string Get(string key, string type) => Values.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;

		/// <summary>
		/// Each set writes the file at once in this stub; Unity keeps changes in memory until Save
		/// is called or the game quits.
		/// </summary>
		static void Set(string key, string type, string value)
		{
			Values[key] = new[] { type, value };
			Save();
		}

		public static int GetInt(string key) => GetInt(key, 0);

		public static int GetInt(string key, int defaultValue) => int.TryParse(Get(key, "i"), out int v) ? v : defaultValue;

		public static float GetFloat(string key) => GetFloat(key, 0f);

		public static float GetFloat(string key, float defaultValue) => float.TryParse(Get(key, "f"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

		public static string GetString(string key) => GetString(key, "");

		public static string GetString(string key, string defaultValue) => Get(key, "s") ?? defaultValue;

		public static void SetInt(string key, int value) => Set(key, "i", value.ToString());

		public static void SetString(string key, string value) => Set(key, "s", value ?? "");

		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(loadedFrom ?? Path.Combine(EngineHost.DataPath, "PlayerPrefs.json"), JsonConvert.SerializeObject(Values));
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(EngineHost.DataPath, "device-id");
				if (!File.Exists(file))
				{
					Directory.CreateDirectory(EngineHost.DataPath);
					File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
				}
				return File.ReadAllText(file).Trim();
			}
		}

		/// <summary>
		/// These values, like the screen size below, are fixed in this stub, while Unity reads them
		/// from the device.
		/// </summary>
		public static string deviceModel => "Headless Phone";

		public static string deviceName => "headless";

		public static string operatingSystem => "Android OS 10 / API-29";
	}

	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		C = 99,
		E = 101,
		Q = 113,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		internal static readonly bool[] mouseHeld = new bool[3];

		internal static readonly bool[] mouseDown = new bool[3];

		internal static readonly bool[] mouseUp = new bool[3];

		public static Vector3 mousePosition { get; internal set; }

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool anyKeyDown => down.Count > 0 || Array.IndexOf(mouseDown, true) >= 0;

		public static bool GetMouseButton(int button) => mouseHeld[button];

		public static bool GetMouseButtonDown(int button) => mouseDown[button];

		public static bool GetMouseButtonUp(int button) => mouseUp[button];

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
		}
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	// The device: answers the Settings.Secure android_id query with the stable id of the data folder; anything else
	// throws, as a call to a Java class that is not there would.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		/// <summary>
		/// Any class name is accepted without a check; Unity creates the Java object and throws if
		/// the class is not found.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "android.app.Activity" && (methodName == "getContentResolver" || methodName == "getApplicationContext") && typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(methodName == "getContentResolver" ? "android.content.ContentResolver" : "android.content.Context");
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "android.provider.Settings$Secure" && methodName == "getString" && args.Length == 2 && "android_id".Equals(args[1]))
			{
				return (T)(object)SystemInfo.deviceUniqueIdentifier;
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
			if (className != "com.unity3d.player.UnityPlayer" && className != "android.provider.Settings$Secure")
			{
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
		}
	}
}
