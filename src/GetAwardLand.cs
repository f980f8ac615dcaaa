/*
 * Pays a fixed gold amount for whichever sign-in button is clicked, plus diamonds for the button
 * named getbuttonSeven, and redraws the totals through DailyShowGoldDiamond.Instance.
 */
using UnityEngine;
public class GetAwardLand : MonoBehaviour {	
	public GameObject [] getButton;
	public int [] goldNum;
	public int diamondNum;
	void Start () {
		for(int i = 0;i < getButton.Length;i++){
			UIEventListener.Get(getButton[i]).onClick = GetButtonClick;
		}
	}
	void GetButtonClick(GameObject button){
		// Starts at 0, so a click whose name matches no button pays goldNum[0].
		int btnIndex=0;
		for(int i=0;i<getButton.Length;i++){
			if(button.name==getButton[i].name){
				btnIndex=i;
				break;
			}
		}
		GameData.SetInt("gold",GameData.GetInt("gold")+goldNum[btnIndex]);
		DailyShowGoldDiamond.Instance.ShowGold(GameData.GetInt("gold"));
		if(button.name=="getbuttonSeven"){
			GameData.SetInt("diamond",GameData.GetInt("diamond")+diamondNum);
			DailyShowGoldDiamond.Instance.ShowDiamond(GameData.GetInt("diamond"));
		}
	}		
}
