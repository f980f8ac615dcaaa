/*
 * Result-screen button. A click resets the time scale, plays background track 0 and, for Next,
 * advances the saved stage once: small level up to 7, then the next big level up to 6 at small
 * level 1. It then loads WorldMap when an NPC dialog is queued and ShopMenu otherwise. Pressing
 * dims the sprite.
 */
using UnityEngine;

public class WinButton : MonoBehaviour {

   
	public enum ButtonType
	{
		ButtonType_Again,
		ButtonType_Next,
		ButtonType_Max
	}
	public ButtonType type_;
    public GameObject loading;
    bool is_flag = false;
    public UISprite sprite;
	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnClick()
	{
		Time.timeScale = 1;
        if (AudioManager.Instance)
        {
            AudioManager.Instance.PlayBG(0);
        }
		// is_flag stops a second click from advancing twice; the collider is also disabled below.
		if(type_ == ButtonType.ButtonType_Next && !is_flag)
		{
			if(GameData.GetInt("SmallLevel")<7)
			{
				int level = GameData.GetInt("SmallLevel");
				GameData.SetInt("SmallLevel",level+1);
				
			}
			else if(GameData.GetInt("BigLevel")<6)
			{
				int big = GameData.GetInt("BigLevel");
				GameData.SetInt("BigLevel",big+1);
				GameData.SetInt("SmallLevel",1);
			}
            is_flag = true;
		}
        collider.enabled = false;
        if (NPCDialog.isDialog) {
            Application.LoadLevelAsync("WorldMap");
        }
        else
        {
            Application.LoadLevelAsync("ShopMenu");
        }
        if (loading != null)
        {
            loading.SetActive(true);
        }

	}
    void OnPress(bool isPressed) {
        if (isPressed)
        {
            sprite.alpha = 0.3f;
        }
        else {
            sprite.alpha = 1f;
        }
    }
}
