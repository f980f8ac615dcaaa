/*
 * Draws the saved gold and diamond totals as digit sprites under the Gold and Diamond objects.
 * Awake keeps one static instance, which GetAwardLand reaches through Instance to redraw after it
 * changes a total. Start creates both GameData keys at 0 when they are missing and draws both
 * totals once.
 */
using UnityEngine;
using System.Collections;
public class DailyShowGoldDiamond : MonoBehaviour {
	//数值存储的控件
	public UIAtlas at;
	public GameObject Gold;
	public GameObject Diamond;
	/// <summary>
	/// The digit value is the index; the gold and diamond tables pick different sprites from the
	/// same atlas.
	/// </summary>
	private string[] GoldNum=new string []{"ui_247","ui_241","ui_215",
		"ui_202","ui_157","ui_150","ui_133","ui_109","ui_105","ui_98"};
	private string[] DiamondNum=new string []{"main_animation_154","main_animation_136","main_animation_127",
		"main_animation_122","main_animation_113","main_animation_151","main_animation_145","main_animation_88",
		"main_animation_86","main_animation_84"};
	//静态对象
	private static DailyShowGoldDiamond instance = null;
	public static DailyShowGoldDiamond Instance {
		get { return instance; }
	}
	/// <summary>
	/// A second copy destroys its whole GameObject, so the instance that woke first keeps answering
	/// Instance.
	/// </summary>
	void Awake(){
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		} else {
			instance = this;
		}
	}
	void Start () {		
		// Each key is written as 0 before its first read on a new save.
		if(!GameData.HasKey("gold")){
			GameData.SetInt("gold",0);
		}
		if(!GameData.HasKey("diamond")){
			GameData.SetInt("diamond",0);
		}
		ShowGold(GameData.GetInt("gold"));//将金币转成贴图显示
		ShowDiamond(GameData.GetInt("diamond"));//将钻石转成贴图显示
	}		
	/// <summary>
	/// Deletes the old digit sprites, splits num least significant first (0 still gives one digit),
	/// then lays the digits out 40 units apart with the leading digit at x=0. Example: 1200 gives
	/// 0,0,2,1, placed as 1,2,0,0 at x=0,40,80,120.
	/// </summary>
	public void ShowGold(int num){
		foreach (Transform t in Gold.transform) {
			Destroy(t.gameObject);
		}
		ArrayList digits = new ArrayList();
		while (true) {
			int value = num % 10;
			digits.Add(value);
			num /= 10;
			if (num == 0)
				break;
		}
		for (int i = digits.Count - 1; i >= 0; i--) {
			UISprite digitSprite = NGUITools.AddSprite(Gold,at, GoldNum[(int)digits[i]]);
			digitSprite.MakePixelPerfect();	
			digitSprite.transform.localScale=new Vector3(40,60,1);
			digitSprite.name="Gold"+(digits.Count-i-1);
			digitSprite.transform.localPosition=new Vector3((float)(digits.Count-i-1)*40,0,-1);
			digitSprite.depth=10;
		}
	}
	/// <summary>
	/// Works like ShowGold but uses the diamond sprite table, a narrower 30x55 scale and names that
	/// start with Diamond; spacing stays 40.
	/// </summary>
	public void ShowDiamond(int num){	
		foreach (Transform t in Diamond.transform) {
			Destroy(t.gameObject);
		}
		ArrayList digits = new ArrayList();
		while (true) {
			int value = num % 10;
			digits.Add(value);
			num /= 10;
			if (num == 0)
				break;
		}
		for (int i = digits.Count - 1; i >= 0; i--) {
			UISprite digitSprite = NGUITools.AddSprite(Diamond,at, DiamondNum[(int)digits[i]]);
			digitSprite.MakePixelPerfect();
			digitSprite.transform.localScale=new Vector3(30,55,1);
			digitSprite.name="Diamond"+(digits.Count-i-1);
			digitSprite.transform.localPosition=new Vector3((float)(digits.Count-i-1)*40,0,-1);
			digitSprite.depth=10;
		}
	}
}
