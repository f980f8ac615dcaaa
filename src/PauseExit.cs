using UnityEngine;

public class PauseExit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Static counters outlive the scene load, so they are reset here before leaving the level.
	/// </summary>
	void OnClick(){

		//毙冒火计数归零
		FireBoom.fireCount = 0;
		BaseEnemy.isFroze = false;

		AudioManager.Instance.PlayBG(0);

		//加载关卡选择场景
		Application.LoadLevelAsync( "ChoiceSLevel" );		

		//游戏时间恢复
		Time.timeScale = 1f;
	}
}
