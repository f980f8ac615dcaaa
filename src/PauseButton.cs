/*
 * Opens the pause panel and freezes time, on click or on Escape.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject pause;			//暂停界面

	public UICamera camera_;			//摄像机

	void Start () {
	}

	void Update () {

		// Escape only pauses while play is running at normal speed and the camera's input mask is
		// not set to the Guide layer alone.
		if( Input.GetKeyDown( KeyCode.Escape ) && this.gameObject.active && this.collider.enabled && Time.timeScale == 1 
			&& TotalManager.GAMESTATE == GameState.RUN  && camera_.eventReceiverMask.value != 1 << LayerMask.NameToLayer("Guide")){

			OnClick();
		}
	}

	void OnClick(){

		if( TotalManager.GAMESTATE == GameState.RUN ){

			//显示暂停界面
			pause.SetActive( true );
			//置游戏状态为暂停状态
			TotalManager.GAMESTATE = GameState.PAUSE;
			//游戏时间暂停
			Time.timeScale = 0f;
		}
	}
}
