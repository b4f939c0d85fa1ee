// Stand-in for Unity's engine services (UnityEngine.dll, UnityEngine.SceneManagement, UnityEngine.EventSystems):
// Time, Application, PlayerPrefs, Resources, Debug, Input, Camera, scene loading and the UI event system.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// Game clock, advanced by Player.Frame.
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledDeltaTime { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { timeScale = 1; deltaTime = time = unscaledDeltaTime = 0; }
	}

	public static class Application
	{
		/// GAME_DATA_PATH, or "<current dir>/data"; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// NotReachable when GAME_NETWORK=off.
		public static NetworkReachability internetReachability =>
			Environment.GetEnvironmentVariable("GAME_NETWORK") == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	/// Key/value settings kept in playerprefs.json in persistentDataPath, written on every set.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (path != file)
			{
				file = path;
				values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
			return values;
		}

		static void Put(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		internal static void Forget() => file = null;

		public static int GetInt(string key, int defaultValue = 0) =>
			Values().TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Put(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static class Resources
	{
		/// <AppContext.BaseDirectory>/Resources/<path>.json or .txt as a TextAsset, null if none.
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string found = new[] { ".json", ".txt" }.Select(ext => Path.Combine(dir, stem + ext)).FirstOrDefault(File.Exists);
			return found == null ? null : new TextAsset(File.ReadAllText(found)) { name = stem };
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
	}

	/// Nothing is pressed except during Player.Press.
	public static class Input
	{
		internal static bool pressed;
		static readonly Touch[] noTouches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetMouseButtonDown(int button) => pressed && button == 0;
		public static bool GetMouseButtonUp(int button) => pressed && button == 0;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => 0;
		public static Touch[] touches => noTouches;
	}

	public class Camera : Behaviour
	{
		static Camera cached;

		/// The first Camera in the scene, or a new "Main Camera" object if there is none.
		public static Camera main
		{
			get
			{
				if (cached) return cached;
				cached = Life.objects.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
				return cached ? cached : cached = new GameObject("Main Camera").AddComponent<Camera>();
			}
		}

		/// Screen and world coincide here.
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public class AsyncOperation
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// The scene's objects (all but DontDestroyOnLoad) are replaced by Player.scenes[sceneName] at the end of the frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Life.pendingScene = sceneName;
			return new AsyncOperation();
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// The UI event system: no pointer is ever over the UI here (taps reach the game objects).
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; } = new EventSystem();

		public bool IsPointerOverGameObject() => false;
	}
}
