/*
 * Runs a seven-day sign-in reward strip kept in GameData keys. Start seeds the keys on first run,
 * then UpDaily moves the streak counter SignNum on or resets it by comparing today's day of year
 * with LastData. UpdataAward repaints every button from its slot state: 0 not reached, 1 reached,
 * 2 claimed. Clicking today's reached button adds its gold, plus diamonds for the button named
 * getbuttonSeven, and marks the slot claimed.
 */
using UnityEngine;
public class DailyLandShow : MonoBehaviour {
	const int Max_Date=7;
	public GameObject[] getButton;
	public int[] goldNum;
	public int diamondNum;
	public UISprite[] btnSpriteFg;
	public GameObject todayObject;
	/// <summary>
	/// One GameData key per slot; index i is day i+1 of the streak.
	/// </summary>
	private string[] str_date = {"FirDate","SecDate","ThrDate","FouDate","FifDate","SixDate","SevDate"};
	void Start () {	
		if(!GameData.HasKey("SignNum")){
			GameData.SetInt("SignNum",1);
			GameData.SetInt("LastData",System.DateTime.Now.DayOfYear);
			GameData.SetInt(str_date[0],1);
			for (int i=1;i<Max_Date;i++) {
				GameData.SetInt(str_date[i],0);
			}		
		}	
		// Hidden first; UpdataAward shows it over today's slot while that slot is still unclaimed.
		todayObject.SetActive(false);
		UpDaily();
		for(int i = 0;i < getButton.Length;i++){
			UIEventListener.Get(getButton[i]).onClick = GetButtonClick;
		}
		UpdataAward();
	}
	public  void UpDaily(){
		int SignNum=GameData.GetInt("SignNum");
		int newDate=System.DateTime.Now.DayOfYear;//记录最新日期
		int oldDate=GameData.GetInt("LastData");//记录上次日期
		// Only runs once per new day. Day 1 continues the streak if the last sign-in was day 365
		// or later, otherwise the record is cleared as for any missed day.
		if(oldDate!=newDate){//判断是否签到
			if(newDate==1){//判断是否跨年
				if(oldDate>=365){
					SignNum++;
				}else{
					SignNum=1;
					ClearNote();
				}
			}else if(newDate-oldDate==1){//连续签到
				SignNum++;				
			}else{//记录清零
				SignNum=1;
				ClearNote();
			}
			if(SignNum>=1){//当天签到按钮开启
				// Capped at 7, so after a full week each new day marks the last slot again instead
				// of indexing past str_date.
				if(SignNum>Max_Date){
					SignNum=Max_Date;					
				}
				GameData.SetInt(str_date[SignNum-1],1);	
			}					
		}		
		// These writes also run when the date has not changed and then store the same values
		// again.
		GameData.SetInt("LastData",newDate);//重新记录上次签到日期		
		GameData.SetInt("SignNum",SignNum);//重新记录签到天数
	}
	/// <summary>
	/// Expects getButton and btnSpriteFg to share indices with str_date, so each may hold at most
	/// seven entries.
	/// </summary>
	void UpdataAward(){
		for(int i=0;i<getButton.Length;i++){
			if(GameData.GetInt(str_date[i])==0){
				btnSpriteFg[i].spriteName="lingqu_2";
				getButton[i].collider.enabled=false;
			}else if(GameData.GetInt(str_date[i])==1){//此时按钮为当日可以领取奖励的情况
				// A reached but unclaimed slot can be clicked only if it is today's; any other
				// such slot is drawn like a locked one.
				if(i==GameData.GetInt("SignNum")-1){
					{														
						btnSpriteFg[i].spriteName="lingqu_1";
						todayObject.SetActive(true);
						// The marker moves 53.6 units per slot, with slot index 1 at x=0; slot
						// index 3 gives x=107.2.
						todayObject.transform.localPosition=new Vector3((i-1)*53.6f,0,0);
						getButton[i].collider.enabled=true;
					}
				}else{//未来几天的按钮不可以点击
					btnSpriteFg[i].spriteName="lingqu_2";
					todayObject.SetActive(false);
					getButton[i].collider.enabled=false;
				}				
			}else if(GameData.GetInt(str_date[i])==2){//当日按钮已领取的情况
				btnSpriteFg[i].spriteName="yilingqu";
				todayObject.SetActive(false);
				getButton[i].collider.enabled=false;
			}
		}
	}		
	
	//未签到记录清零	
	void ClearNote(){
		// Restarts the strip so that only day one counts as reached.
		GameData.SetInt(str_date[0],1);
		for (int i=1;i<Max_Date;i++) {
			GameData.SetInt(str_date[i],0);
		}		
	}	
	//领取奖励的逻辑	
	void GetAward(int dayIndex){
		// State 2 blocks a second claim for this slot; bLand is also set to 1.
		GameData.SetInt(str_date[dayIndex],2);
		GameData.SetInt("bLand",1);
	}
	void GetButtonClick(GameObject button){
		// SignNum stays within 1..7 after UpDaily, so this index is 0..6.
		int todayIndex=GameData.GetInt("SignNum")-1;
		//判断点击的按钮是否有效
		if(button.name==getButton[todayIndex].name&&GameData.GetInt(str_date[todayIndex])==1){	
			GameData.SetInt("gold",GameData.GetInt("gold")+goldNum[todayIndex]);
			if(button.name=="getbuttonSeven"){//第七天领取钻石
				GameData.SetInt("diamond",GameData.GetInt("diamond")+diamondNum);
			}		
			GetAward(todayIndex);
		}
		// Repaints after every click, including rejected ones.
		UpdataAward();
	}
}
