/*
 * Closes the pause panel on Escape or click and puts the game back in the running state at normal
 * speed.
 */
using UnityEngine;

public class PauseBack : MonoBehaviour {

	public GameObject pause;			//暂停界面

	public UICamera camera_;			//摄像机

	void Start () {
	}

	void Update () {

		if( Input.GetKeyDown( KeyCode.Escape ) && this.gameObject.active && this.collider.enabled ){
			
			OnClick();
		}
	}

	void OnClick(){

		//暂停状态为游戏运行状态
		TotalManager.GAMESTATE = GameState.RUN;

		//游戏时间恢复
		Time.timeScale = 1f;
		//关闭暂停界面
		pause.SetActive( false );
	}
}
