// Host-facing part of the engine stand-in (the only members Unity itself lacks): the start and the
// tests step frames, reset the engine, build a level when it loads, register prefabs and read the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		/// <summary>The log, one "Kind: message" line per entry.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool EchoLog;

		/// <summary>Builds a level's objects when Application.LoadLevel(Async) loads it (engine scenes are not written).</summary>
		public static Action<string> BuildLevel;

		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Destroys every object and resets time, input, prefabs, the log and the device.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			prefabs.Clear();
			lock (Log) Log.Clear();
			BuildLevel = null;
			Application.loadedLevelName = "";
			AndroidJavaObject.Reset();
		}

		/// <summary>Runs one frame of step seconds (scaled by Time.timeScale).</summary>
		public static void Step(float step) { Engine.Frame(step); }

		/// <summary>Runs frames of step seconds until the given seconds of real time have passed.</summary>
		public static void Run(float seconds, float step = 0.05f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += step) Engine.Frame(step);
		}

		/// <summary>Runs frames until the condition holds or maxSeconds pass; returns the condition.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds = 10f, float step = 0.05f)
		{
			for (float t = 0f; t < maxSeconds && !done(); t += step) Engine.Frame(step);
			return done();
		}

		/// <summary>A prefab root, not in the scene, that Resources.Load(path) returns and Instantiate copies.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject go = new GameObject(Path.GetFileName(path), true);
			prefabs[path] = go;
			return go;
		}

		/// <summary>A child object of a prefab (not in the scene either).</summary>
		public static GameObject PrefabChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, true);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>Registers any object (a clip, a texture) under a Resources path.</summary>
		public static void Register(string path, Object obj) { prefabs[path] = obj; }

		internal static Object Placeholder(string path, Type type)
		{
			// An untyped load takes the kind its folder holds: Audio/ clips, the *Texture/ folders pictures, the rest prefabs.
			if (type == typeof(Object) && path.StartsWith("Audio/")) type = typeof(AudioClip);
			else if (type == typeof(Object) && path.Contains("Texture/")) type = typeof(Texture2D);
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), true);
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileName(path);
			return o;
		}

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			lock (Log) Log.Add(line);
			if (EchoLog) Console.WriteLine(line);
		}
	}
}
