// Stand-in for the Unity engine (not Unity itself): the scene, its frame loop, time, input and the
// small static services that the game calls. The host builds the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(IEnumerator routine, float time)> routines = new List<(IEnumerator, float)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string pendingScene;

		/// <summary>Every object of the loaded scene, inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>Registers the code that builds a scene, as the host's scene files would.</summary>
		public static void AddScene(string name, Action build) => builders[name] = build;

		/// <summary>Drops the scene's objects, pending calls and coroutines, then builds the scene.</summary>
		public static void Load(string name)
		{
			pendingScene = null;
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			builders[name]();
		}

		/// <summary>The object of that name, an active one first.</summary>
		public static GameObject Find(string name) =>
			objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? objects.FirstOrDefault(o => o.name == name);

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
			{
				Frame();
			}
		}

		/// <summary>
		/// Awake, Start, Update, due Invoke calls and coroutines, physics, then a pending scene load;
		/// true when it loaded a scene.
		/// </summary>
		public static bool Frame()
		{
			Time.time += FrameTime;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in live.Where(s => !s.awoken))
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in live.Where(s => !s.started && s.isActiveAndEnabled))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in live.Where(s => s.isActiveAndEnabled))
			{
				Call(script, "Update");
			}
			foreach (var call in invokes.Where(c => Due(c.time)).ToList())
			{
				invokes.Remove(call);
				Call(call.target, call.method);
			}
			foreach (var routine in routines.Where(r => Due(r.time)).ToList())
			{
				routines.Remove(routine);
				Step(routine.routine);
			}
			Physics2D.Simulate(FrameTime);
			Input.down = false;
			if (pendingScene == null)
			{
				return false;
			}
			Load(pendingScene);
			return true;
		}

		static bool Due(float time) => time <= Time.time + 0.0001f;

		/// <summary>Runs a coroutine up to its next yield.</summary>
		internal static void Step(IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext())
				{
					return;
				}
			}
			catch (Exception error)
			{
				Debug.LogError(error);
				return;
			}
			float wait = routine.Current is WaitForSeconds delay ? delay.seconds : FrameTime;
			routines.Add((routine, Time.time + wait));
		}

		/// <summary>Calls a script's method by name, as Unity does; an exception is logged, not thrown.</summary>
		internal static void Call(Component target, string methodName, object value = null)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException error)
			{
				Debug.LogError(error.InnerException);
			}
		}
	}

	/// <summary>Simulated time: 60 frames a second.</summary>
	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup => time;
	}

	/// <summary>Mouse button 0 as the host sets it; there are no touches.</summary>
	public static class Input
	{
		static bool held;
		internal static bool down;

		/// <summary>The host presses or lets go of the button; a press counts as pressed for the next frame.</summary>
		public static void SetMouseButton(bool pressed)
		{
			down = pressed && !held;
			held = pressed;
		}

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "no touches");
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Screen
	{
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	/// <summary>Kept in memory for the process, across scene loads.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) => values.TryGetValue(key, out object value) ? value as string ?? "" : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float number ? number : 0f;
		public static void SetFloat(string key, float value) => values[key] = value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
	}
}
