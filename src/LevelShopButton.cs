using UnityEngine;

/// <summary>
/// Opens the shop, pauses time and routes NGUI input to the Win layer so only the shop reacts.
/// </summary>
public class LevelShopButton : MonoBehaviour {

	public GameObject shop;				//商店界面

	public UICamera camera_;			//摄像机

	public UISprite sprite;				//透明按钮

	void OnClick(){

		//如果是战斗场景，且游戏状态不是操作
		if( Application.loadedLevelName.StartsWith( "Level" ) 
			&& TotalManager.GAMESTATE != GameState.RUN ){

			// In a battle scene ("Level<B>", "Level<B>_boss") the shop opens only while the game
			// is running.
			return ;
		}

		//战斗场景打开商店
		if (Application.loadedLevelName.Equals("ShopMenu"))
		{
			BillListener.Instance.CallUmeng("Click_shop_1");
		}else{
			BillListener.Instance.CallUmeng("Click_shop_2");
		}
		shop.SetActive( true );

		//游戏状态为暂停
		TotalManager.GAMESTATE = GameState.PAUSE;

		//游戏时间暂停
		Time.timeScale = 0f;

		// Must match the layer the shop widgets use, or the paused shop receives no clicks.
		camera_.eventReceiverMask.value = 1 << LayerMask.NameToLayer("Win");

	}

	void OnPress( bool isPressed ){

		if( isPressed ){

			// Pressed feedback: the button dims to 0.3 alpha and returns to 1 on release.
			sprite.alpha = 0.3f;

		}else{

			sprite.alpha = 1f;

		}
	}
}
