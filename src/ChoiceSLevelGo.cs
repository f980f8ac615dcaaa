using UnityEngine;

/// <summary>
/// Stores the chosen small level and loads ShopMenu. choiceNum 0 means the first level.
/// </summary>
public class ChoiceSLevelGo : MonoBehaviour {
	public UISprite sprite;
	public int choiceNum;
	public GameObject loading;
	private int bigLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		bigLevel=GameData.GetInt("BigLevel");
		// When the map lock value is 1, the chapter goes straight into small level 1 and the
		// choiceNum branches below are skipped.
		if(GameData.GetInt("mapLock"+bigLevel.ToString())==1){//底层关卡未通过直接进入该关卡
			GameData.SetInt("SmallLevel",1);
			Application.LoadLevelAsync("ShopMenu");//主界面
			loading.SetActive(true);
		}
		// A non-zero choiceNum is used as the small level as it stands.
		else if(choiceNum!=0){//不是boss关卡点击进入进入具体关卡
			
			GameData.SetInt("SmallLevel",choiceNum);
			Application.LoadLevelAsync("ShopMenu");//主界面
			loading.SetActive(true);
		}
		else{
			GameData.SetInt("SmallLevel",1);
			Application.LoadLevelAsync("ShopMenu");//主界面
			loading.SetActive(true);
		}
	}
	
	void OnPress(bool isPressed){
		if (isPressed) {
			sprite.alpha=0.3f;		
		}
		else {
			sprite.alpha=1.0f;
		}
	}
}
