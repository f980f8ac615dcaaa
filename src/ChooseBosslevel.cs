/*
 * Shows the current chapter's small level 7 button only when level 7 or level 6 has a nonzero
 * stored value, and pulses its glow. On click it always stores SmallLevel 7, without the base
 * class's mapLock check, and loads ShopMenu behind the loading screen.
 */
using UnityEngine;

public class ChooseBosslevel : ChoiceSLevelGo {
	public UISprite sprite_guang;
	public UISprite sprite_boss;
	private UILabel BOSS_;
	public GameObject guang_obj;
	int small_level_=7;
	int key_value;
	string key_name=string.Empty;
	public ChoiceSLevelGo next;
	bool isChange=true;
	// Use this for initialization
	void Start () {
		sprite=this.GetComponentInChildren<UISprite>();
		// For BigLevel 3 this reads BigLevel3SmallLevel7, and the lines below read
		// BigLevel3SmallLevel6.
		key_name="BigLevel"+GameData.GetInt("BigLevel")+"SmallLevel"+small_level_;//需要检查的关卡key
		key_value=GameData.GetInt(key_name);
		int previousLevel=small_level_-1;
		string  previousKeyName="BigLevel"+GameData.GetInt("BigLevel")+"SmallLevel"+previousLevel;
		int previousKeyValue=GameData.GetInt(previousKeyName);
		if(key_value==0 && previousKeyValue==0){
			this.gameObject.SetActive(false);
		}
		else{
			// Once this button is shown, the linked button also leads to level 7.
			next.choiceNum=7;
		}
		int bigLevel=GameData.GetInt("BigLevel");
		if(GameData.GetInt("mapLock"+bigLevel.ToString())==1){//底层关卡未通过直接进入该关卡
			guang_obj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isChange)
			{
				// Alpha changes by one unit per second and reverses at 0 and at 1, giving a
				// two-second glow cycle.
				sprite_guang.alpha -= (1.0f*Time.deltaTime);
				if(sprite_guang.alpha<=0){
					isChange=false;
				}
				
			}
			else{
				
				sprite_guang.alpha += (1.0f*Time.deltaTime);
				if(sprite_guang.alpha>=1){
					isChange=true;
				}
				
			}
	}
	
	void OnPress(bool isPressed){
		if (isPressed) {
			sprite_boss.alpha=0.3f;		
		}
		else {
			sprite_boss.alpha=1.0f;
		}
	}
	
	void OnClick(){
		GameData.SetInt("SmallLevel",7);
		Application.LoadLevelAsync("ShopMenu");//主界面
		loading.SetActive(true);
	}
}
