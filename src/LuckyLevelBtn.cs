/*
 * Loads ShopMenu with IsLuckLevel set once LuckyEnemy reaches LuckyEnemyMax; the sprite dims to
 * 0.3 alpha while pressed.
 */
using UnityEngine;

public class LuckyLevelBtn : MonoBehaviour {

	public UISprite sprite;
	void Start () {
		
	}
	
	void OnClick()
	{
		if(GameData.GetInt("LuckyEnemy") >= GameData.GetInt("LuckyEnemyMax")){
		GameData.SetInt("IsLuckLevel",1);
			Application.LoadLevelAsync("ShopMenu");
		}
	}
	
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			sprite.alpha = 0.3f;
		}else{
			sprite.alpha = 1;
		}
	}
	
}
