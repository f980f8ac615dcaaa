/*
 * Displays and spends two currencies kept in GameData under "gold" and "diamond". Start stores the
 * scene's label transforms in static fields so the static methods can update them from anywhere;
 * until then UpGold and UpDiamond do nothing. Spending diamonds also adds to a running
 * "CutDiamond" total, which sets the "Military_31" to "Military_33" flags once it reaches 100, 500
 * and 1000.
 */
using UnityEngine;

public class Economy : MonoBehaviour {
	
	public UIAtlas at;
	private static string[] GoldNum = new string[] {"numb_10","numb_1","numb_2","numb_3","numb_4","numb_5","numb_6","numb_7","numb_8","numb_9"};
	private static string[] DiamondNum = new string[] {"numb_10","numb_1","numb_2","numb_3","numb_4","numb_5","numb_6","numb_7","numb_8","numb_9"};
	
	public GameObject Gold;
	public GameObject Diamond;
	/// <summary>
	/// Shared by every static call; set by whichever instance ran Start last.
	/// </summary>
	private static Transform gold;
	private static Transform diamond;
	private static UIAtlas atlas;
	
	void Start () {
		atlas = at;
		
		
		gold = Gold.transform;
		diamond = Diamond.transform;
		UpGold(GameData.GetInt("gold"));
		UpDiamond(GameData.GetInt("diamond"));
	}
	void Update () {
	}
	
	void OnEnable(){
		// Passing 0 adds nothing but still rechecks the thresholds, so flags for totals already
		// reached get set on enable.
		doTaskDiamond(0);
		
	}
	
	public static void UpGold(int num){
		if(gold != null) {
		gold.GetComponent<UILabel>().text = num.ToString() ;
		}
		
	}
	public static void UpDiamond(int num){
		if(diamond != null) {
		diamond.GetComponent<UILabel>().text = num.ToString() ;
		}
	}
	
	public static bool CutGold(int num){
		// The balance is checked before subtracting, so a request larger than the balance changes
		// nothing and returns false. For example, with 30 gold, CutGold(50) returns false and
		// CutGold(20) leaves 10.
		if( GameData.GetInt("gold") >= num) { 
			GameData.SetInt("gold" , GameData.GetInt("gold") - num);
			UpGold(GameData.GetInt("gold"));
			return true ;
		}
		return false ;
	}
	
	public static bool CutDiamond(int num){
		if(GameData.GetInt("diamond") >= num) {
			GameData.SetInt("diamond" , GameData.GetInt("diamond") - num);
			UpDiamond(GameData.GetInt("diamond"));
			doTaskDiamond(num);
			return true ;
		}
		return false ;
	}
	
	
	public static void doTaskDiamond(int n){
		GameData.SetInt("CutDiamond", GameData.GetInt("CutDiamond") + n);
		// Each flag is set only while it is still 0. For example, a total of 480 plus a spend of
		// 30 gives 510, which sets Military_32 but not Military_33.
		if(GameData.GetInt("Military_31") == 0 && GameData.GetInt("CutDiamond") >= 100){
			GameData.SetInt("Military_31",1);
		}
		if(GameData.GetInt("Military_32") == 0 && GameData.GetInt("CutDiamond") >= 500){
			GameData.SetInt("Military_32",1);
		}
		if(GameData.GetInt("Military_33") == 0 && GameData.GetInt("CutDiamond") >= 1000){
			GameData.SetInt("Military_33",1);
		}
	}
	
}
