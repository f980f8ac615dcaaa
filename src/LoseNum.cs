/*
 * Drives the defeat result panel as a per-frame state machine in winState, which starts at
 * WIN_SCORE because that is the enum's first value. Start fills the labels from the match totals,
 * with the blood, diamond and rank rewards at zero, and locks the buttons. Update then slides the
 * score pieces in, stamps the grade, shakes the panel and waits 1.3 s in JumpState. After that it
 * opens the push panel if needed and finally unlocks the buttons.
 */
using UnityEngine;
using System.Collections;

public class LoseNum : MonoBehaviour {

	private enum WinState{
		
		WIN_SCORE,		//得分
		WIN_GRADE,		//评级
		WIN_PUSH,
		WIN_MAX,
	};

	private WinState winState;			//进行阶段

	/////////////////////////////////目标///////////////////////////////
	//左边时间目标
	public GameObject[] leftScore;
	//右边时间目标
	public GameObject[] rightScore;
	//摇晃目标
	public GameObject shakeTar;
	//评分目标
	public GameObject scoreTar;
	//摇晃标志
	private bool bShake;
	//评分标志
	private bool bScore;

	/////////////////////////////////显示///////////////////////////////
	public UILabel Blood;					//剩余血量
	public UILabel Gold;			//杀敌金钱
	public UILabel Diamond;			//杀敌钻石
	public UILabel KillNum;			//杀敌数量	
	public UILabel ConKill;		//最大连斩数量
	public UILabel KillGold;		//杀敌
	public UILabel MilitaryGold;	//军衔
	public UILabel GetMilitary;		//获得军衔
	public GameObject push;			//锁定破
	public UICamera camera_;		//摄像机
	public GameObject Lose;

	private void Start () {

		// Buttons stay off until the WIN_MAX stage enables them, so nothing can be chosen
		// mid-animation.
		for (int i = 0; i < BtnArray.Length; i++)
		{
			BtnArray[i].enabled = false;
		}

		luckyLevel.SetActive(false);

		for( int i = 0; i < 4; i++ ){

			bCross[ i ] = false;
		}

		// Makes sure "Military_11" is at least 1 and writes it out at once.
		if( GameData.GetInt( "Military_11" ) == 0 ){

			GameData.SetInt( "Military_11", 1 );
			GameData.Flush();
		}

		//剩余血量归0
		Blood.text = "0";
		//杀敌数量
		KillNum.text = TotalManager.zombieDieCount.ToString();
		//杀敌金钱
		Gold.text = TotalManager.zombieCoin.ToString();
		//KillGold
		KillGold.text = TotalManager.zombieCoin.ToString();
		//杀敌奖励钻石
		Diamond.text = "0";
		//获得军衔赏金
		GetMilitary.text = "0";


		
		//最大连斩数量
		if (TowerControl.Max_doublehhit < TowerControl.num_doublehit)
		{
			TowerControl.Max_doublehhit = TowerControl.num_doublehit;
		}
		conKillNum = TowerControl.Max_doublehhit;
		ConKill.text = conKillNum.ToString();

		//军衔剩余奖励
		militaryAward = 0;
		MilitaryGold.text = militaryAward.ToString();
		NGUITools.PlaySound( Resources.Load( "Audio/Sound/ResultGrade" ) as AudioClip );

		// Normal speed is needed for the Time.deltaTime slides and the WaitForSeconds in JumpState
		// to advance.
		Time.timeScale = 1f;

	}

	//进入锁定破界面
	void GoPush(){

		// Counts entries among the first 16 whose DescribeNum is not 0, 1, 3 or 7 and whose saved
		// ButtonName key is still 0.
		int lockedCount = 0;
		
		for( int i = 0; i < 16; i++ ){
			
			
			if( LookAndBug.DescribeNum[ i ] == 0 || LookAndBug.DescribeNum[ i ] == 3
				|| LookAndBug.DescribeNum[ i ] == 1 || LookAndBug.DescribeNum[ i ] == 7 ){
				
				continue;
			}
			
			if( GameData.GetInt( LookAndBug.ButtonName[ i ] ) == 0 ){
				
				lockedCount++;
			}
		}

		//如果没有得到所有的金卡
		if( lockedCount != 0 ){

			// If any such entry exists, the push panel opens, input is routed to the Win layer and
			// this panel is hidden.
			push.SetActive( true );
			camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Win");	
			Lose.SetActive( false );

		}

		// Set either way, so the check runs only once.
		winState = WinState.WIN_MAX;
	}

	void Update () {

		switch( winState ){

		case WinState.WIN_SCORE:
			//显示分数
			WinScore();
			break;
		case WinState.WIN_GRADE:
			//显示评级
			WinGrade();
			break;
		//锁定破，点解继续
		case WinState.WIN_PUSH:
			GoPush();
			break;
		case WinState.WIN_MAX:

			// Set every frame this panel shows: GoPush hides it (and so this script) for the push
			// panel, and when Push shows it again, input goes back to the Lose layer.
			camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Lose");

			//当前进度小于进度最大值
			if (GameData.GetInt("LuckyEnemy") >= GameData.GetInt("LuckyEnemyMax")){

			}else{

				luckyLevel.SetActive (false);
			}

			for (int i = 0; i < BtnArray.Length; i++)
			{
				BtnArray[i].enabled = true;
			}
		
			break;

		}

	}

	//变量数量级
	private const float moveSpeed = 2000f;

	/// <summary>
	/// Slides each left piece along its own right direction and each right piece along its own left
	/// direction at moveSpeed units a second, about 32 units in a 0.016 s frame. Once any piece
	/// reaches x = 0, all eight snap to (0, 0, -5) and the grade stage starts with the stamp armed.
	/// </summary>
	void WinScore(){

		for( int i = 0; i < 4; i++ ){

			if( leftScore[ i ].transform.localPosition.x < 0 ){

				leftScore[ i ].transform.localPosition += moveSpeed * Time.deltaTime * leftScore[ i ].transform.TransformDirection( Vector3.right ).normalized;

			}else{

				leftScore[ i ].transform.localPosition = new Vector3( 0, 0, -5 );
			}

			if( rightScore[ i ].transform.localPosition.x > 0 ){

				rightScore[ i ].transform.localPosition += moveSpeed * Time.deltaTime * rightScore[ i ].transform.TransformDirection( Vector3.left ).normalized;

			}else{

				rightScore[ i ].transform.localPosition = new Vector3( 0, 0, -5 );
			}

			if(  leftScore[ i ].transform.localPosition.x >= 0 || rightScore[ i ].transform.localPosition.x <= 0 ){

				winState = WinState.WIN_GRADE;

				bScore = true;
				bShake = false;

				for( int j = 0; j < 4; j++ ){

					leftScore[ j ].transform.localPosition = new Vector3( 0, 0, -5 );
					rightScore[ j ].transform.localPosition = new Vector3( 0, 0, -5 );
				}

			}
		}

	}

	/// <summary>
	/// The stamp waits 0.2 s, then over 0.1 s flies from (500, -200) to the centre while growing
	/// from zero, e.g. scoreTime 0.25 gives t = 0.5, position (250, -100) and scale 0.5.
	/// Vector3.Lerp clamps t to 1, so the stamp then holds centred at full size, and past 0.4 s the
	/// shake is armed once.
	/// </summary>
	void WinGrade(){

		if( bScore == true ){

			if( scoreTime < 0.2f ){
				
				scoreTime += Time.deltaTime;
				
			}
			else if( scoreTime < 0.4f ){
				
				scoreTime += Time.deltaTime;
				
				scoreTar.transform.localPosition = Vector3.Lerp( new Vector3( 500f, -200f, -5f ) , new Vector3( 0f, 0f, -5f ), ( scoreTime - 0.2f ) / 0.1f  );

				scoreTar.transform.localScale = Vector3.Lerp( new Vector3( 0f, 0f, 0f ) , new Vector3( 1f, 1f, 1f ), ( scoreTime - 0.2f ) / 0.1f  );

			}else{

				scoreTar.transform.localPosition = Vector3.Lerp( new Vector3( 300f, -200f, -5f ) , new Vector3( 0f, 0f, -5f ), ( scoreTime - 0.2f ) / 0.1f  );
				
				scoreTar.transform.localScale = Vector3.Lerp( new Vector3( 0f, 0f, 0f ) , new Vector3( 1f, 1f, 1f ), ( scoreTime - 0.2f ) / 0.1f  );

				bScore = false;
				scoreTime = 0.4f;
				bShake = true;

			}
		}

		if( bShake == true ){

			iTween.ShakePosition( shakeTar, new Vector3( 0.03f, 0.03f, 0f ), 1);

			bShake = false;

			StartCoroutine( "JumpState" );

		}
	}

	IEnumerator JumpState(){
		
		yield return new WaitForSeconds( 1.3f );

		winState = WinState.WIN_PUSH;
	}

	//震动计时器
	private float shakeBeginTime;
	//计分计时器
	private float scoreTime;
	//最大连斩数量
	private int conKillNum;
	//军衔奖励
	private int militaryAward;
	private bool[] bCross = new bool[ 4 ];
	//幸运关卡标記
	public GameObject luckyLevel;

	public BoxCollider[] BtnArray;
}
