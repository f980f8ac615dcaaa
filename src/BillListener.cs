using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BillListener : MonoBehaviour
{
	public enum BitmapType
	{
		Bitmap_One,
		Bitmap_Two,
		Bitmap_Three,
		Bitmap_Four,
		Bitmap_Five,
		Bitmap_Six,
		Bitmap_Seven,
		Bitmap_Eight,
		Bitmap_Nine,
		Bitmap_Ten,
		Bitmap_Eleven,
		Bitmap_Twelve,
		Bitmap_Thirteen,
		Bitmap_Fourteen,
		Bitmap_Fifteen,
		Bitmap_Max
	}
	
	public enum GoodsType
	{
		Diamond_One,
		Diamond_Two,
		Diamond_Three,
		Diamond_Four,
		Diamond_Five,
		Diamond_Six,
		Diamond_Seven,
		Diamond_Max
	}
	
	private static BillListener instance = null;
	
	//get生成单子
	public static BillListener Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject ("BillListener");
				
				instance = obj.AddComponent<BillListener> ();
			}
			return instance;
		}
	}

	private string initImei;

	public string Imei = "123456789";
	public string SignCode = string.Empty;
	public BitmapType bitmap_type = BitmapType.Bitmap_Fifteen;
	private bool once_update = true;
	public int back_diamond;
	private string backstring;
	private LoadState state = LoadState.LOADING;
	// Use this for initialization
	void Awake ()
	{
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
		} else {
			instance = this;
		}

		if (!GameData.HasKey ("CrackedVersion"))
			GameData.SetInt ("CrackedVersion", 0);
		DontDestroyOnLoad (gameObject);
	}
	void Start()
	{
		initImei = Imei;

#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{				
				using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					_activity.Call("GetImei",string.Empty);
					if(GameData.GetInt("CrackedVersion") == 1)
						_activity.Call("SendHandelMessage",12);
				}
			}
		}
#endif
		StartWebView ();
	}

	void StartWebView()
	{
#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{				
				using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if(Internal.isConnectInternal())
						_activity.Call("StartWebView",string.Empty);
					else
						_activity.Call("SendHandelMessage",9);
				}
			}
		}
#endif
		
	}

	void GetUpdater()
	{
#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{				
				using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					_activity.Call("SendHandelMessage",11);
				}
			}
		}
#endif
	}

	// Update is called once per frame
	void Update ()
	{
		if (once_update) {
			Invoke ("GetUpdater", 2f);
			once_update = false;				
		}
	}

	IEnumerator ReadPayBackFromWWW (string str)
	{
		if (Internal.isConnectInternal ()) 
		{
			int order = int.Parse (str) + 1;
			string url = "http://app.shop.example/smalljs/recharge.php?imei=" + Imei + "&propId=" + order + "&signcode=" + SignCode;
			Debug.Log ("url:" + url);
			WWW www = new WWW (url);
			yield return www;
			if (www.error != null) {
				Debug.Log ("www false");
				state = LoadState.ERROR;
			} else if (www.isDone) {
				backstring = www.text;
				state = LoadState.END;	
				print (backstring);
				if (backstring.Equals ("updated")) {
					GameData.SetInt ("CrackedVersion", 1);
					GameData.Flush ();
#if UNITY_ANDROID
					if(Application.platform == RuntimePlatform.Android)
					{
						using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("SendHandelMessage",12);								
							}
						}
					}
#endif
				}
				
			}
		} else {
			state = LoadState.NONET;	
		}
	}
	
	void BillFinishListener (string str)
	{
		back_diamond = 0;

		if (int.Parse (str) == 0) {
			GameData.SetInt ("diamond", GameData.GetInt ("diamond") + 10);
		} else if (int.Parse (str) == 1) {
			GameData.SetInt ("diamond", GameData.GetInt ("diamond") + 20);
		} else if (int.Parse (str) == 2) {
			GameData.SetInt ("diamond", GameData.GetInt ("diamond") + 50);
		} else if (int.Parse (str) == 3) {
			GameData.SetInt ("gold", GameData.GetInt ("gold") + 10);	
		} else if (int.Parse (str) == 4) {
			GameData.SetInt ("diamond", GameData.GetInt ("diamond") + 100);
		} else if (int.Parse (str) == 5) {
			GameData.SetInt ("gold", GameData.GetInt ("gold") + 100);
		} else if (int.Parse (str) == 6) {
			if (GameData.GetInt ("bSale") == 1) {
				GameData.SetInt ("diamond", GameData.GetInt ("diamond") + 58);
				GameData.SetInt ("bSale", 0);
				GameData.SetInt ("Recharge", 1);
				
				if (GameObject.Find ("Weapons") != null) {
					GameObject.Find ("Weapons").GetComponent<LookAndBug>().RechargeWeapon();
				}
			}
		}
		
		GameData.Flush ();
		StartCoroutine (ReadPayBackFromWWW (str));
	}

	/*
	 * 调用之前需要设置枚举类型bitmap_type的值
	 * 
	 * 示例：
	 * 	    BillListener.Instance.bitmap_type = BillListener.BitmapType.Bitmap_Five;
	 *  	BillListener.Instance.CallUmengShare();
	 */
	//友盟分享
	public void CallUmengShare ()
	{
		if (!Imei.Equals (initImei)) {
#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
						_activity.Call ("GetBitmapType", (int)bitmap_type);
						_activity.Call ("UmengShare", string.Empty);
					}
				}
			}
#endif
		}
	}

	IEnumerator ShotScreenBytes (string str)
	{
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0, true);
		
		byte[] imagebytes = tex.EncodeToPNG ();
		
		tex.Compress (false);
		
		System.IO.File.WriteAllBytes (Application.persistentDataPath + "/Screenshot.png", imagebytes);
		Destroy (tex);
	}

	//统计第几关获得多少金币
	public void CallUmengLevelGold (string str1, string str2)
	{
		if (!Imei.Equals (initImei)) {
#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
						_activity.Call ("SetGoldNum", str2);
						_activity.Call ("UmengStatisticsLevelGold", str1);
					}
				}
			}
#endif
		}
	}
	
	//统计第几关，死亡次数
	public void CallUmengLevelGrade (string str1, string str2)
	{
		if (!Imei.Equals (initImei)) {
#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
						_activity.Call ("SetLevelGrade", str2);
						_activity.Call ("UmengStatisticsLevelGrade", str1);
					}
				}
			}
#endif
		}
	}

	
	//统计第几关
	public void CallUmeng (string str)
	{
		if (!Imei.Equals (initImei)) {
#if UNITY_ANDROID
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass _APPClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject _activity = _APPClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
						_activity.Call ("UmengStatistics", str);
					}
				}
			}
#endif
		}
	}

	//监听获取的IMEI
	void ImeiListener (string str)
	{
		Imei = str;
	}

	void ShotScreen (string str)
	{
		Application.CaptureScreenshot (str);		
	}

	public void ScreenBytes (string str)
	{
		StartCoroutine (ShotScreenBytes (str));
	}

	public void PauseGame (string str)
	{
		AudioManager.Instance.Pause ();
		Time.timeScale = 0f;
	}

	public void ResumeGame (string str)
	{
		AudioManager.Instance.Replay ();
		Time.timeScale = 1f;
	}

	public void GetSignCode (string str)
	{
		SignCode = str;
	}
}
