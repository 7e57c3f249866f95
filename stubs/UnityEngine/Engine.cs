// Stand-in for the Unity engine's player loop, scenes and services (UnityEngine), which can't be had outside Unity:
// only the members that the game, the player and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// The frame that Unity's player runs: Start once before an object's first Update, then Update, then the coroutines.
	public static class Engine
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

		public static bool Downloading => coroutines.Exists(coroutine => Waiting(coroutine.routine));

		public static void Frame()
		{
			Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
			clock.Restart();
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.started && !script.gameObject.destroyed)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.gameObject.destroyed)
					Call(script, "Update");
			}
			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutine.owner.gameObject.destroyed || !Waiting(coroutine.routine) && !Step(coroutine.routine))
					coroutines.Remove(coroutine);
			}
		}

		// A script's exception is logged, as Unity does, and the frame goes on.
		internal static bool Call(Component component, string methodName)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method == null)
				return false;
			try
			{
				method.Invoke(component, null);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException);
			}
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (Step(routine))
				coroutines.Add((owner, routine));
		}

		static bool Waiting(IEnumerator routine) => routine.Current is WWW www && !www.isDone;

		static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Log(e);
				return false;
			}
		}

		static void Log(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 768, height = 1024;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("Log: " + message);
	}

	public static class Application
	{
		public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;

		public static void LoadLevel(string name) => SceneManager.LoadScene(name);

		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class PlayerPrefs
	{
		// Saved in the working folder, where the next start of the player reads them back.
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

		/// <summary>
		/// Values stay in memory until Save. Unity also writes prefs when the player quits, but
		/// this stub never does.
		/// </summary>
		public static void SetInt(string key, int value) => Prefs[key] = value;

		public static bool HasKey(string key) => Prefs.ContainsKey(key);

		public static void Save() => File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		// The player's build list: each method makes one scene's objects and is named after that scene.
		public static Action[] buildScenes;
		static Scene active;

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// An unknown name gives index -1 and throws here, whereas Unity logs an error and loads
		/// nothing.
		/// </summary>
		public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(buildScenes, scene => scene.Method.Name == sceneName));

		// The scene's objects are destroyed, but those kept with DontDestroyOnLoad.
		public static void LoadScene(int sceneBuildIndex)
		{
			// The scene loads at once, inside the caller, whereas Unity loads it at the next
			// frame.
			foreach (GameObject o in GameObject.all.ToArray())
			{
				if (!o.kept)
					Object.Destroy(o);
			}
			active = new Scene { name = buildScenes[sceneBuildIndex].Method.Name, buildIndex = sceneBuildIndex };
			buildScenes[sceneBuildIndex]();
		}
	}
}
