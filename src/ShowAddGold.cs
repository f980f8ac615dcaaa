/*
 * Shows floating gold pops over the UI from three pools of viewGold copies parented to this
 * object: gain pops at a world position, loss pops at a fixed spot, and coin or diamond surprise
 * pops. Awake keeps one instance as the shared Instance, and Start builds all three pools. Update
 * moves and fades every live pop each frame and returns faded ones to their pool. The gain and
 * surprise pools track copies by index in an active list and an idle list and grow when the idle
 * list is empty; the loss pool is a fixed ring of three.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowAddGold : MonoBehaviour {
	
	private class MoneyShow
	{
		public Transform main;
		public UILabel lable;
		public UISprite gold;
	}
	
	private class MoneyView
	{
		public Transform main;
		public UISprite symbol;
		public UISprite hundred;
		public UISprite decade;
		public UISprite unit;
		public UISprite gold;
		public bool activeFlag;
	}
	
	private Camera NGUICamera;	
	private GameObject ShowGold;
	public UIAtlas atlas;
	public string[] NumName	= {"numb_jb0","numb_jb1","numb_jb2","numb_jb3","numb_jb4","numb_jb5","numb_jb6","numb_jb7","numb_jb8","numb_jb9"};
	public GameObject viewGold;
	
	/******************国家减少金币及获得意外奖励的金币显示********************/
	private float limit_time = 0;				//显示减少金币的间隔时间
	/// <summary>
	/// Next slot of the three-entry loss ring to use.
	/// </summary>
	private int showReduceNum = 0;					//显示减少金币的终端
	private Gold[] showSub = new Gold[3];			//显示减少金币的组件


	//Gold Show
	private static ShowAddGold instance = null;
	/// <summary>
	/// Null until some ShowAddGold has run Awake.
	/// </summary>
	public static ShowAddGold Instance{
		get{

			return instance;
		}

	}

	void Awake(){

		// A second copy destroys its own game object, so Instance keeps pointing at the first.
		if( instance != null  && instance != this ){ 
		
			Destroy( gameObject );	
		
		}else{ 
			
			instance = this; 
		} 	
		
	}

	void Start () {
		
		// Camera.mainCamera turns world positions into viewport positions for gain and surprise
		// pops.
		NGUICamera = Camera.mainCamera;
		
		ShowGold = this.gameObject;
		
		InitReduceGold();

		InitSurprise();

		InitGold();
	}
	
	void Update () {

		//限制时间递减
		if( limit_time > 0f ){

			limit_time -= Time.deltaTime;

		}

		//遍历减少金币显示的组件
		for( int i = 0;i < showSub.Length ;i++ ){
			
			//如果当前显示
			if( showSub[ i ].active ){
				
				// Loss pops drift down 30 units a second (3000 / 100) and lose 0.75 of alpha a
				// second, so one shown at alpha 1 is hidden after about 1.33 s.
				showSub[ i ].transform.localPosition -= new Vector3( 0, 3000f * Time.deltaTime / 100f, 0 );
				
				showSub[ i ].lable.alpha -= 0.75f * Time.deltaTime;
				showSub[ i ].sprite.alpha -= 0.75f * Time.deltaTime;
				
				if( showSub[ i ].lable.alpha < 0 ){
					
					showSub[ i ].active = false;
				}
				
			}
			
		}

		//遍历活跃得意外的金币
		for( int i = 0; i < activeNum.Count; i++ ){

			// Gain pops rise at the same 30 units a second and fade at the same rate; a faded one
			// is hidden and its index goes back to the idle list.
			goldView[ activeNum[ i ] ].transform.localPosition += new Vector3( 0, 3000f * Time.deltaTime / 100f, 0 );
			
			goldView[ activeNum[ i ] ].lable.alpha -= 0.75f * Time.deltaTime;
			goldView[ activeNum[ i ] ].sprite.alpha -= 0.75f * Time.deltaTime;
			
			if( goldView[ activeNum[ i ] ].lable.alpha <= 0 ){
			
				goldView[ activeNum[ i ] ].gameObject.active = false;

				unActiveNum.Add( activeNum[ i ] );
				activeNum.RemoveAt( i );
			
			}
		}

		for( int i = 0; i < surpriseActiveNum.Count; i++ ){
		
			SurpriseGet[ surpriseActiveNum[ i ] ].lable.alpha -= 0.75f * Time.deltaTime;
			SurpriseGet[ surpriseActiveNum[ i ] ].sprite.alpha -= 0.75f * Time.deltaTime;

			// Surprise pops drift right 10 units a second while their vertical speed is (alpha -
			// 0.5) × 80. They rise at 40 a second at first, stop at half alpha about 0.67 s in,
			// then fall, tracing an arc.
			SurpriseGet[ surpriseActiveNum[ i ] ].transform.localPosition += new Vector3(  ( 1000f )* Time.deltaTime  / 100f, ( SurpriseGet[ surpriseActiveNum[ i ] ].lable.alpha - 0.5f )* 8000f * Time.deltaTime / 100, 0 );

			if( SurpriseGet[ surpriseActiveNum[ i ] ].lable.alpha <= 0 ){

				SurpriseGet[ surpriseActiveNum[ i ] ].active = false;
				surpriseUnActiveNum.Add( surpriseActiveNum[ i ] );
				surpriseActiveNum.RemoveAt( i );
			}
		}
	}
	
	/// <summary>
	/// Public entry for gain pops; pos is a world position.
	/// </summary>
	public void ShowAdd( Vector3 pos,int num,int multiple ){
		
		Show( pos, num, multiple );
		
	}
	
	public void ShowSub( int num ){
		
		ShowReduceGold( num );
		
	}
	
	/***************************显示获得金币信息******************************/
	
	private List<int> activeNum = new List<int>();		
	/// <summary>
	/// activeNum and unActiveNum hold indices into goldView, and each index sits in exactly one of
	/// the two lists at a time.
	/// </summary>
	private List<int> unActiveNum = new List<int>();	
	private List<Gold> goldView = new List<Gold>();	
	
	//初始化
	private void InitGold(){
		
		// Three hidden copies are made up front; the index is taken before the Add, so it matches
		// the copy's slot in goldView.
		for( int i = 0; i < 3; i++ ){

			GameObject tmpGold = Instantiate( viewGold, Vector3.zero, Quaternion.identity ) as GameObject;
			
			tmpGold.transform.parent = this.ShowGold.transform;
			
			tmpGold.transform.localEulerAngles = new Vector3( 0, 0, 0 );
			tmpGold.transform.localPosition = new Vector3( 0, 0, 0 );
			tmpGold.transform.localScale = new Vector3( 1, 1, 1 );
			
			tmpGold.active = false;

			unActiveNum.Add( goldView.Count );
			goldView.Add( tmpGold.GetComponent<Gold>() );
		}
		
	}
	
	//显示
	private void Show( Vector3 _pos, int _num, int multiple ){
		
		// Viewport coordinates run from 0 to 1 and are scaled to a 480 × 320 space, e.g. (0.5,
		// 0.25) becomes (240, 80).
		Vector3 pos = NGUICamera.WorldToViewportPoint( _pos );

		// 如果有待命的提示，则使用
		if( unActiveNum.Count > 0 ){
		
			goldView[ unActiveNum[0] ].transform.localPosition = new Vector3( pos.x * 480,pos.y * 320, 0 );

			// A multiple of 1 shows only the amount, e.g. "+5"; otherwise the multiple is
			// appended, e.g. 5 and 2 give "+5×2".
			if (multiple == 1)
			{
				goldView[ unActiveNum[0] ].lable.text = "+" + _num;
			}
			else
			{
				goldView[ unActiveNum[0] ].lable.text = "+" + _num + "×" + multiple;
			}

			goldView[ unActiveNum[0] ].gameObject.active = true;
			
			// Alpha is reset to 1 because a reused pop was left fully faded.
			goldView[ unActiveNum[0] ].lable.alpha = 1f;
			goldView[ unActiveNum[0] ].sprite.alpha = 1f;
			
			activeNum.Add( unActiveNum[0] );
			unActiveNum.RemoveAt( 0 );

		}
		// 如果没有，重新初始化一个使用
		else{
			
			// With no idle pop the pool grows by one copy, which joins the active list under the
			// index it gets in goldView.
			GameObject tmpGold = Instantiate( viewGold, Vector3.zero, Quaternion.identity ) as GameObject;
			
			Gold tmpView = tmpGold.GetComponent<Gold>();
			
			tmpGold.transform.parent = this.ShowGold.transform;
			
			tmpGold.transform.localEulerAngles = new Vector3( 0, 0, 0 );
			tmpGold.transform.localPosition = new Vector3( pos.x * 480,pos.y * 320, 0 );
			tmpGold.transform.localScale = new Vector3( 1, 1, 1 );
			
			activeNum.Add( goldView.Count );
			goldView.Add( tmpView );

			if (multiple == 1)
			{
				tmpView.lable.text = "+" + _num;
			}
			else
			{
				tmpView.lable.text = "+" + _num + "×" + multiple;
			}
		}
	}
	
	/**************************显示减少的金币*****************************/
	
	//初始化
	private void InitReduceGold(){
		
		// The loss ring has a fixed size equal to showSub's length of three, and no copies are
		// ever added to it.
		for( int i = 0; i < showSub.Length; i++ ){
			
			GameObject tmpGold = Instantiate( viewGold, Vector3.zero, Quaternion.identity ) as GameObject;
			
			tmpGold.name = "reduce";
			
			tmpGold.transform.parent = this.ShowGold.transform;
			
			tmpGold.transform.localEulerAngles = new Vector3( 0, 0, 0 );
			tmpGold.transform.localPosition = new Vector3( 0, 0, 0 );
			tmpGold.transform.localScale = new Vector3( 1, 1, 1 );
			
			tmpGold.active = false;

			showSub[ i ] = tmpGold.GetComponent< Gold >();
		}
		
	}
	
	//显示
	public void ShowReduceGold( int _num ){
		
		// Loss pops are rate-limited: after one is shown, calls within the next 0.4 s are dropped
		// rather than queued.
		if( limit_time <= 0 ){

			limit_time = 0.4f;

			showSub[ showReduceNum ].active = true;
			showSub[ showReduceNum ].transform.localPosition = new Vector3( 200, 75, 0 );
			showSub[ showReduceNum ].lable.text = "-" + _num.ToString ();
			
			showSub[ showReduceNum ].lable.alpha = 1f;
			showSub[ showReduceNum ].sprite.alpha = 1f;
			
			// Steps the ring through 0, 1, 2, 0, so the fourth pop reuses the first copy whatever
			// its state.
			showReduceNum++;
			showReduceNum %= 3;
		}
		
	}

	/**********************显示惊喜获得********************************/
	private List<int> surpriseActiveNum = new List<int>();
	private List<int> surpriseUnActiveNum = new List<int>();
	private List<Gold> SurpriseGet = new List<Gold>();

	private void InitSurprise(){

		for( int i = 0; i < 3; i++ ){
			
			GameObject tmpGold = Instantiate( viewGold, Vector3.zero, Quaternion.identity ) as GameObject;
			
			tmpGold.transform.parent = this.ShowGold.transform;
			
			tmpGold.transform.localEulerAngles = new Vector3( 0, 0, 0 );
			tmpGold.transform.localPosition = new Vector3( 0, 0, 0 );
			tmpGold.transform.localScale = new Vector3( 1, 1, 1 );
			
			tmpGold.active = false;
			
			// Like the gain pool, these start in the idle list, ready for ShowGetSurprise.
			surpriseUnActiveNum.Add( SurpriseGet.Count );
			SurpriseGet.Add( tmpGold.GetComponent<Gold>() );
		}
	}

	//显示惊喜获得
	public void ShowGetSurprise( Vector3 _pos, int _num, int type ){
		
		// Placed the same way as gain pops, in the same 480 × 320 space.
		Vector3 pos = NGUICamera.WorldToViewportPoint( _pos );
		
		Debug.Log( surpriseUnActiveNum.Count );
		// 如果有待命的提示，则使用
		if( surpriseUnActiveNum.Count > 0 ){
			
			SurpriseGet[ surpriseUnActiveNum[0] ].transform.localPosition = new Vector3( pos.x * 480,pos.y * 320, 0 );
			
			SurpriseGet[ surpriseUnActiveNum[0] ].lable.text = "+" + _num;
			
			SurpriseGet[ surpriseUnActiveNum[0] ].gameObject.active = true;

			// Type 1 shows the coin sprite and type 2 the diamond sprite; any other type keeps
			// whatever sprite the copy already has.
			if( type == 1 ){

				SurpriseGet[ surpriseUnActiveNum[0] ].sprite.spriteName = "jinbi_1";

			}else if( type == 2 ){

				SurpriseGet[ surpriseUnActiveNum[0] ].sprite.spriteName = "zuanshi_1";
			}
			
			SurpriseGet[ surpriseUnActiveNum[0] ].lable.alpha = 1f;
			SurpriseGet[ surpriseUnActiveNum[0] ].sprite.alpha = 1f;
			
			surpriseActiveNum.Add( surpriseUnActiveNum[0] );
			surpriseUnActiveNum.RemoveAt( 0 );
			
		}
		// 如果没有，重新初始化一个使用
		else{
			
			GameObject tmpGold = Instantiate( viewGold, Vector3.zero, Quaternion.identity ) as GameObject;
			
			Gold tmpView = tmpGold.GetComponent<Gold>();
			
			tmpGold.transform.parent = this.ShowGold.transform;
			
			tmpGold.transform.localEulerAngles = new Vector3( 0, 0, 0 );
			tmpGold.transform.localPosition = new Vector3( pos.x * 480,pos.y * 320, 0 );
			tmpGold.transform.localScale = new Vector3( 1, 1, 1 );

			if( type == 1 ){
				
				tmpView.sprite.spriteName = "jinbi_1";
				
			}else if( type == 2 ){
				
				tmpView.sprite.spriteName = "zuanshi_1";
			}

			// A newly grown surprise pop is shown at once and tracked as active until it fades.
			tmpGold.active = true;

			surpriseActiveNum.Add( SurpriseGet.Count );
			SurpriseGet.Add( tmpView );

			tmpView.lable.text = "+" + _num;
		}
		
	}
}
