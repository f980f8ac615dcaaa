using UnityEngine;

/// <summary>
/// Lose-screen exit button; where it goes depends on whether the level used an NPC dialog.
/// </summary>
public class LoseChoice : MonoBehaviour {

	public UISprite sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){

		// Unlike LoseAgain, this assumes AudioManager.Instance is present.
		AudioManager.Instance.PlayBG(0);
		//如果是boss关，返回到世界地图中
		if( NPCDialog.isDialog ){

			Application.LoadLevelAsync( "WorldMap" );
			//如果不是boss关，返回到关卡选择界面
		}else{

			Application.LoadLevelAsync( "ChoiceSLevel" );
		}
		//游戏时间恢复
		Time.timeScale = 1f;
	}

	void OnPress( bool isPressed ){

		if( isPressed ){

			sprite.alpha = 0.3f;
			
			
		}else{
			
			sprite.alpha = 1f;
			
		}
	}
}
