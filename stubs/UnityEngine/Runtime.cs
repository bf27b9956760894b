// Stand-in for the Unity engine (UnityEngine): Time (simulated), Debug (to stdout), Random (seedable), Screen,
// Application, Resources, PlayerPrefs, Input (set by the host) and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static double s_time, s_unscaledTime;
		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Simulated, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		/// <summary>
		/// Never reset here, whereas Unity restarts it when a scene loads.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float frame)
		{
			frameCount++;
			unscaledDeltaTime = frame;
			s_unscaledTime += frame;
			deltaTime = frame * timeScale;
			s_time += deltaTime;
		}
		internal static void Reset() { s_time = s_unscaledTime = 0; deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		/// <summary>The line printed last: the DebugConsole stand-in does not print it again.</summary>
		internal static string lastLine;
		public static void Log(object message) { Console.WriteLine(lastLine = "" + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		/// <summary>
		/// Always true here, while Unity is true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 so runs repeat, unlike Unity, which seeds itself differently each run.
		/// </summary>
		static System.Random s_random = new System.Random(0);
		public static void InitState(int seed) { s_random = new System.Random(seed); }
		public static int seed { set { InitState(value); } }
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
		public static float value { get { return (float)s_random.NextDouble(); } }
		public static Vector2 insideUnitCircle
		{
			get { float a = Range(0f, Mathf.PI * 2), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static float dpi = 96;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android, WebGLPlayer }

	public static class Application
	{
		/// <summary>The host points this at a folder of its run.</summary>
		public static string dataPath = Path.Combine(Path.GetTempPath(), "ProgramData");
		public static string persistentDataPath { get { return dataPath; } }
		public static bool isPlaying = true;
		public static bool isEditor = false;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		/// <summary>Set once the program asks to quit; the host ends its run.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		/// <summary>The host hands in what a project's Resources folder would hold as prefabs or assets.</summary>
		public static void Register(string path, Object asset) { s_assets[path] = asset; }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		// A registered asset, else a data file shipped under Resources/ beside the program, as a TextAsset.
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (s_assets.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return s_values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return s_values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return s_values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }
		/// <summary>
		/// Values live only in memory for this run, while Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Input
	{
		static readonly bool[] s_buttons = new bool[3], s_before = new bool[3];
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		/// <summary>The host presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) { s_buttons[button] = down; }
		public static void SetAxis(string axis, float value) { s_axes[axis] = value; }

		public static bool GetMouseButton(int button) { return s_buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_buttons[button] && !s_before[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_buttons[button] && s_before[button]; }
		public static float GetAxis(string axis) { float v; return s_axes.TryGetValue(axis, out v) ? v : 0f; }
		public static int touchCount { get { return 0; } }

		internal static void EndFrame() { Array.Copy(s_buttons, s_before, 3); }
		internal static void Reset() { Array.Clear(s_buttons, 0, 3); Array.Clear(s_before, 0, 3); s_axes.Clear(); mousePosition = Vector3.zero; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The type is ignored here, whereas Unity adds the required component when this one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
