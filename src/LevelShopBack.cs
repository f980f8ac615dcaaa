/*
 * Closes the shop panel on Escape or click and undoes what opening it changed. From a pause it
 * resumes play at full time scale and lets the camera take input from the Default layer again.
 * From the result screen it hides the shop and push panels and clears Push.is_time. Either way it
 * refreshes the gold and diamond labels from saved data.
 */
using UnityEngine;

public class LevelShopBack : MonoBehaviour {

	public GameObject shop;				//商店界面

	public UICamera camera_;			//摄像机

	public GameObject PushBK;			//锁定破的界面

	public UILabel GoldNum;				//金币

	public UILabel Diamond;				//钻石

	void Update(){

		if( Input.GetKeyDown(KeyCode.Escape) && this.gameObject.active && this.collider.enabled ){

			OnClick();
		}
	}

	void OnClick(){

		//如果是暂停状态，那么返回游戏运行状态
		if( TotalManager.GAMESTATE ==  GameState.PAUSE ){

			TotalManager.GAMESTATE = GameState.RUN;

			//是喷射关卡中进入商店的，游戏时间恢复
			Time.timeScale = 1f;
			//关卡关闭商店界面
			shop.SetActive( false );

			//如果是购物场景中进入商店的
			if( Application.loadedLevelName == "ShopMenu" ){

				//消费钻石为0
				Economy.CutDiamond( 0 );
			}

			camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Default");

		}
		//如果是胜利结算状态
		if( TotalManager.GAMESTATE ==  GameState.RESULT ){

			// The pause branch above sets RUN, so one call never takes both branches.
			shop.SetActive( false );
			PushBK.SetActive( false );
			Push.is_time = false;
		}

		//如果两个数字不为空
		if( GoldNum != null && Diamond != null ){

			//显示金币个数
			GoldNum.text = GameData.GetInt( "gold" ).ToString();
			//显示钻石
			Diamond.text = GameData.GetInt( "diamond" ).ToString();

		}
	}
}
