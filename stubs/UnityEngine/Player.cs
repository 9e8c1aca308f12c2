// Stand-in for Unity's engine: the player loop (Player, driven by the start program), scenes,
// Application, Time, Input and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Stand-in for Unity's player loop; the start program drives it.
	public static class Player
	{
		public static float FrameTime = 1f / 30f;   // unscaled seconds per frame

		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
		static readonly List<(string name, bool additive, AsyncOperation op)> s_PendingLoads = new List<(string, bool, AsyncOperation)>();
		static readonly HashSet<KeyCode> s_PressedKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_FrameKeys = new HashSet<KeyCode>();
		static bool s_Focused;

		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		// A prefab made by CreatePrefab, for Resources.Load(path).
		public static void RegisterPrefab(string path, GameObject prefab) { s_Prefabs[path] = prefab; }

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_IsPrefab = true;
			return go;
		}

		// Destroys the scene objects (not DontDestroyOnLoad ones, unless additive) and builds the scene;
		// what the builder makes wakes once the whole scene is there.
		internal static bool Load(string name, bool additive)
		{
			Action build;
			if (name == null || !s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			if (!additive)
				foreach (GameObject g in RootObjects)
					if (!g.m_DontDestroyOnLoad)
						Engine.DestroyNow(g);
			Application.s_LoadedLevelName = name;
			int first = Engine.s_Objects.Count;
			Engine.s_Suspend++;
			try { build(); }
			finally { Engine.s_Suspend--; }
			foreach (GameObject g in Engine.s_Objects.GetRange(first, Engine.s_Objects.Count - first))
				Engine.Refresh(g);
			return true;
		}

		internal static AsyncOperation LoadAsync(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			s_PendingLoads.Add((name, additive, op));
			return op;
		}

		public static void Frame()
		{
			// scene loads asked for last frame
			while (s_PendingLoads.Count > 0)
			{
				var load = s_PendingLoads[0];
				s_PendingLoads.RemoveAt(0);
				Load(load.name, load.additive);
				load.op.m_Done = true;
			}

			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.s_Time += Time.deltaTime;
			Time.s_UnscaledTime += FrameTime;

			s_FrameKeys = new HashSet<KeyCode>(s_PressedKeys);
			s_PressedKeys.Clear();

			Engine.FixedSteps();

			Behaviour[] behaviours = Engine.s_Behaviours.ToArray();
			foreach (Behaviour b in behaviours)
				if (b is MonoBehaviour && b.m_EnableCalled && !b.m_Started && !b.m_Destroyed)
				{
					b.m_Started = true;
					Engine.Call(b, "Start", null);
				}
			if (!s_Focused)
			{
				s_Focused = true;
				foreach (Behaviour b in behaviours)
					if (b is MonoBehaviour && b.m_EnableCalled)
						Engine.Call(b, "OnApplicationFocus", true);
			}
			foreach (Behaviour b in behaviours)
				if (b is MonoBehaviour && b.m_Started && b.m_EnableCalled && !b.m_Destroyed)
					Engine.Call(b, "Update", null);
			Engine.TickCoroutines();
			Engine.TickInvokes();
			Animator.TickAll();
			Engine.EndOfFrame();
			Engine.DestroyPending();
		}

		public static void Run(float seconds)
		{
			double end = Time.s_UnscaledTime + seconds - 1e-6;
			while (Time.s_UnscaledTime < end && !QuitRequested)
				Frame();
		}

		public static void PressKey(KeyCode key) { s_PressedKeys.Add(key); }

		public static List<GameObject> RootObjects
		{
			get
			{
				List<GameObject> list = new List<GameObject>();
				foreach (GameObject g in Engine.s_Objects)
					if (!g.m_Destroyed && !g.m_IsPrefab && g.transform.parent == null)
						list.Add(g);
				return list;
			}
		}

		public static void Reset()
		{
			Engine.Clear();
			Animator.Clear();
			s_Scenes.Clear();
			s_Prefabs.Clear();
			s_PendingLoads.Clear();
			s_PressedKeys.Clear();
			s_FrameKeys.Clear();
			s_Focused = false;
			QuitRequested = false;
			Resources.s_Loaded.Clear();
			Application.s_LoadedLevelName = "";
			Time.frameCount = 0;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			Time.s_Time = 0;
			Time.s_FixedTime = 0;
			Time.s_UnscaledTime = 0;
			AudioSource.OneShotsPlayed.Clear();
		}
	}

	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage { English = 10, Korean = 23, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		// From the first locale setting of LANGUAGE, LC_ALL and LANG that is set (the order the C
		// library reads them); a language with no value here, or none set, is Unknown.
		public static SystemLanguage systemLanguage
		{
			get
			{
				foreach (string v in new string[] { "LANGUAGE", "LC_ALL", "LANG" })
				{
					string value = Environment.GetEnvironmentVariable(v);
					if (string.IsNullOrEmpty(value))
						continue;
					foreach (var (code, language) in new[] { ("en", SystemLanguage.English), ("es", SystemLanguage.Spanish), ("ko", SystemLanguage.Korean) })
						if (value.StartsWith(code, StringComparison.OrdinalIgnoreCase))
							return language;
					return SystemLanguage.Unknown;
				}
				return SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string name) { Player.Load(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Player.LoadAsync(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Player.LoadAsync(name, true); }

		public static void Quit() { Player.QuitRequested = true; }
	}

	public static class Time
	{
		internal static double s_Time;
		internal static double s_FixedTime;
		internal static double s_UnscaledTime;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)s_Time; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Player.s_FrameKeys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine("[Log] " + message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("[Error] " + message); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("[Exception] " + exception); }
	}
}
