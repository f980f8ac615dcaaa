// Stand-in for Unity's Time, Application, Debug, Screen, Resources and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static partial class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;

		internal static void BeginFrame(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = time = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public static partial class Application
	{
		/// <summary>
		/// This is always Android in this stub, whatever machine runs it, whereas Unity reports the
		/// platform the player really runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This is a plain field with a fixed starting value, whereas Unity's read-only property
		/// follows the device's current network.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string dataPath = AppContext.BaseDirectory;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		// On Android the streaming assets are reached by URL (WWW reads file:// URLs).
		public static string streamingAssetsPath = "file://" + Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string loadedLevelName = "";
		public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			Engine.pendingAsync = op;
			return op;
		}

		/// <summary>
		/// This encodes a new Texture2D of the screen's size, not the rendered frame that Unity
		/// captures.
		/// </summary>
		public static void CaptureScreenshot(string fileName)
		{
			Texture2D shot = new Texture2D(Screen.width, Screen.height);
			File.WriteAllBytes(Path.IsPathRooted(fileName) ? fileName : Path.Combine(persistentDataPath, fileName), shot.EncodeToPNG());
		}

	}

	public static partial class Debug
	{
		public static void Log(object message) { EngineHost.Write("Log", message); }
		/// <summary>
		/// The context is ignored here, whereas Unity uses it to point at that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Write("Warning", message); }
		public static void LogError(object message) { EngineHost.Write("Error", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { EngineHost.Write("Exception", e); }
		/// <summary>
		/// Both DrawLine overloads do nothing here, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static partial class Screen
	{
		/// <summary>
		/// These are fixed at 800 by 480 unless code assigns them, whereas Unity reports the real
		/// screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal Engine.Routine routine;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		bool done;
		public bool allowSceneActivation = true;
		public int priority;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : allowSceneActivation ? 0.5f : 0.9f; } }
		internal bool Ready() { return allowSceneActivation; }
		internal void Finish() { done = true; }
	}

	public partial class TextAsset : Object
	{
		internal string content;
		internal byte[] data;
		public string text { get { return content; } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return content; }
	}

	public static partial class Resources
	{
		static readonly string[] extensions = { ".xml", ".txt", ".bytes", ".json", ".csv", "" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (EngineHost.prefabs.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in extensions)
				{
					string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
					if (File.Exists(file))
					{
						byte[] data = File.ReadAllBytes(file);
						return new TextAsset { name = Path.GetFileName(path), data = data, content = new System.Text.UTF8Encoding(false).GetString(data).TrimStart('\uFEFF') };
					}
				}
			return EngineHost.Placeholder(path, type);
		}

		/// <summary>
		/// This is always empty in this stub, whereas Unity returns the assets found under the
		/// path.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }

		/// <summary>
		/// This comes back already finished and unloads nothing, whereas Unity frees unused assets
		/// while the operation runs.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Finish(); return op; }
	}
}
