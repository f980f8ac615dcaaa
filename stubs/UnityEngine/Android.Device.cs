// Stand-in for the device's side of the game's Android calls: its answers come back as Unity's
// UnitySendMessage does, queued and delivered to the named object at the start of the next frame.
// BuyGoods is never paid: the device sends no BillFinishListener for it.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class AndroidJavaObject
	{
		/// <summary>The device's IMEI, sent to BillListener's ImeiListener in answer to GetImei.</summary>
		public const string DeviceImei = "860000000000001";

		static readonly List<string[]> outbox = new List<string[]>();

		/// <summary>The device sends a message to a game object (com.unity3d.player.UnityPlayer.UnitySendMessage).</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			outbox.Add(new string[] { objectName, methodName, message });
		}

		internal static void Deliver()
		{
			string[][] due = outbox.ToArray();
			outbox.Clear();
			foreach (string[] m in due)
			{
				GameObject go = GameObject.Find(m[0]);
				if (go == null) Debug.LogWarning("SendMessage: object " + m[0] + " not found!");
				else go.SendMessage(m[1], m[2]);
			}
		}

		partial void Answer(string methodName, object[] args)
		{
			if (methodName == "GetImei") UnitySendMessage("BillListener", "ImeiListener", DeviceImei);
		}
	}
}
