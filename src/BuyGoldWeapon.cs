/*
 * Reports a weapon purchase to the server's importantWeapon.php, sending BillListener's Imei and
 * the weapon type, and stores the outcome in the shared buyState field. The two-argument overload
 * loops for up to three attempts and stops on a reply starting with "1000" or when there is no
 * network. The one-argument overload parses a "num:" count and restarts itself on "save_wrong".
 * Both start a SetNotice coroutine on success.
 */
using UnityEngine;
using System.Collections;

public class BuyGoldWeapon : MonoBehaviour 
{
	/// <summary>
	/// The first instance to wake becomes this static reference; later instances leave it unchanged
	/// and stay alive.
	/// </summary>
	public static BuyGoldWeapon message = null;

	BuyState buyState = BuyState.START;
	/// <summary>
	/// Only the one-argument overload uses this, and nothing resets it, so that overload restarts
	/// itself on "save_wrong" at most three times over the component's life.
	/// </summary>
	private int sendMessageCount = 3;

	void Awake () 
	{
		if (message == null)
		{
			message = this;
		}
	}

	public IEnumerator SendWeaponMessage(string _type, string _weponNum)
	{
		print(BillListener.Instance.Imei);
		// This local counter shadows the field, so each call to this overload gets its own three
		// attempts.
		int sendMessageCount = 3;
		while(sendMessageCount > 0)
		{
			sendMessageCount--;
			if (Internal.isConnectInternal())
			{
				string url = SourcesPath.BaseURL + "importantWeapon.php";
				string path = url + "?imei=" + BillListener.Instance.Imei + "&weaponTypeId=" + _type;
				if (path.StartsWith ("http://")) {
				} else {
					path = "http://" + path;
				}
				
				WWW www = new WWW (path);
				
				yield return www;
				if (www.error != null)
				{
					Debug.Log ("www false");
					buyState = BuyState.FAILD;
				}
				else if (www.isDone)
				{
					Debug.Log ("Success");
					string result = www.text;
					if (result.StartsWith ("1000"))
					{
						buyState = BuyState.SUCCESS;
					}
					else if (result == "save_wrong")
					{
						buyState = BuyState.FAILD;
					}
				}
				www.Dispose ();
				www = null;	
			}
			else
			{
				buyState = BuyState.NONET;
			}

			if(buyState == BuyState.SUCCESS)
			{
				SetNotice setNo = gameObject.AddComponent<SetNotice>();
				StartCoroutine(setNo.SetNoticeToWWW(_weponNum));
				break;
			}
			if(buyState == BuyState.NONET)
			{
				break;
			}
		}
	}

	public IEnumerator SendWeaponMessage(string _type)
	{
		if (Internal.isConnectInternal())
		{
			string url = SourcesPath.BaseURL + "importantWeapon.php";
			string path = url + "?imei=" + BillListener.Instance.Imei + "&weaponTypeId=" + _type;
			if (path.StartsWith ("http://")) {
			} else {
				path = "http://" + path;
			}
			WWW www = new WWW (path);
			
			yield return www;
			if (www.error != null) {
				Debug.Log ("www false");
				buyState = BuyState.FAILD;
			} else if (www.isDone) {
				Debug.Log ("Success");
				string result = www.text;
				Debug.Log (result);
				// A reply such as "num:12" drops its four-character prefix and stores 12 under
				// GoldWeapom.
				if (result.StartsWith ("num:")) {
					result = result.Substring (4);
					GameData.SetInt ("GoldWeapom", int.Parse (result));
					Debug.Log ("Buy Success");
					buyState = BuyState.SUCCESS;
					SetNotice setNo = gameObject.AddComponent<SetNotice> ();
					StartCoroutine (setNo.SetNoticeToWWW ("1"));
				} else if (result == "save_wrong") {
					buyState = BuyState.FAILD;
					if (sendMessageCount > 0) {
						StartCoroutine (SendWeaponMessage (_type));
						sendMessageCount--;
					}
				}
			}
			www.Dispose ();
			www = null;	
		}
		else
		{
			buyState = BuyState.NONET;
		}
	}

	private enum BuyState : int
	{
		START = 0,
		NONET = 1,
		SUCCESS = 2,
		FAILD = 3
	}
}
