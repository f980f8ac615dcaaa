// Stand-in for the Android device behind UnityEngine.AndroidJavaClass/AndroidJavaObject: no Java; the
// "com.unity3d.player.UnityPlayer" class gives a currentActivity that records every call the game makes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class AndroidJavaObject : IDisposable
	{
		/// <summary>Every call made on the device, as "Method(arg,arg)".</summary>
		public static readonly List<string> Calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { }

		internal static void Reset() { Calls.Clear(); outbox.Clear(); }

		public void Call(string methodName, params object[] args)
		{
			Calls.Add(methodName + "(" + string.Join(",", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a))) + ")");
			Answer(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("android.app.Activity");
			return default(T);
		}

		// The device's answers to the game; partial so that each answer the game waits for is added beside it.
		partial void Answer(string methodName, object[] args);

		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
