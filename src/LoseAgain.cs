using UnityEngine;

/// <summary>
/// Lose-screen retry button that leaves the level for the shop scene.
/// </summary>
public class LoseAgain : MonoBehaviour {

	public GameObject loading;	//过图动画

	public UISprite sprite;		//按钮的透明度

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){

		//游戏时间恢复
		Time.timeScale = 1f;

		// Background music restarts only when an AudioManager exists.
		if( AudioManager.Instance ){
			AudioManager.Instance.PlayBG(0);
		}
		//加载商店场景
		Application.LoadLevelAsync(  "ShopMenu" );

		// The loading overlay is optional; a null reference is skipped.
		if( loading != null ){

			loading.SetActive( true );
		}
	}

	void OnPress( bool isPressed ){

		if( isPressed ){

			sprite.alpha = 0.3f;


		}else{

			sprite.alpha = 1f;

		}
	}
}
