/*
 * Shows the five daily tasks and lets the player claim each one's gold. Each task's claim state
 * lives in GetGold0..GetGold4: 0 not done, 1 done and claimable, 2 claimed. OnEnable reloads
 * progress from the game's counters. Update compares progress with goal every frame, moves tasks
 * between 0 and 1, and redraws the buttons. Clicking a claimable button pays the award and sets
 * state 2.
 */
using UnityEngine;
public class DailyTaskShow : MonoBehaviour {
	public GameObject[] describeOb;
	public GameObject[] scheduleOb;
	public GameObject[] rewardNumOb;
	public GameObject[] getBtnOb;
	public UISprite[] getSprite;
	/// <summary>
	/// Set by GetButtonClick from the clicked button's name.
	/// </summary>
	private int btnIndex;
	// Use this for initialization
	void Start () {
		for(int i=0;i<getBtnOb.Length;i++){
			UIEventListener.Get(getBtnOb[i]).onClick = GetButtonClick;
		}		
		// Missing claim states start at 0, which makes UpdataAward hide the button.
		for(int i=0;i<getBtnOb.Length;i++){
			if(!GameData.HasKey("GetGold"+i.ToString())){
				GameData.SetInt("GetGold"+i.ToString(),0);				
			}		
		}
		RefreshDailyTask();
	}
	void Update(){
		for(int i=0;i<getBtnOb.Length;i++){
			// Progress above the goal is cut down to the goal, so the label never shows something
			// like (12/10).
			if(GameData.GetInt(DailyTask.RealArray[i])>=	GameData.GetInt(DailyTask.GoalArray[i])){
				GameData.SetInt(DailyTask.RealArray[i],GameData.GetInt(DailyTask.GoalArray[i]));
				// Only state 0 moves to 1 here; a claimed task stays 2 while the goal is met.
				if(GameData.GetInt("GetGold"+i.ToString())==0){
					GameData.SetInt("GetGold"+i.ToString(),1);
				}
				scheduleOb[i].GetComponent<UILabel>().text="("+GameData.GetInt(DailyTask.RealArray[i])+"/"+GameData.GetInt(DailyTask.GoalArray[i])+")";
				UpdataAward();
			}else{
				// Below the goal the state is forced back to 0, which hides the button.
				GameData.SetInt("GetGold"+i.ToString(),0);
				UpdataAward();
			}
		}
	}
	/// <summary>
	/// Uses three separate ifs; a state outside 0..2 leaves the button as it was.
	/// </summary>
	void UpdataAward(){
		for(int i=0;i<getBtnOb.Length;i++){
			if(GameData.GetInt("GetGold"+i.ToString())==0){
				getBtnOb[i].SetActive(false);
			}if(GameData.GetInt("GetGold"+i.ToString())==1){
				getBtnOb[i].SetActive(true);
				getSprite[i].spriteName="lingqu_1";
			}if(GameData.GetInt("GetGold"+i.ToString())==2){
				getBtnOb[i].SetActive(true);
				getSprite[i].spriteName="gou_1";
			}				
		}	
	}
	//每次进入执行刷新任务数量
	void OnEnable(){
		// Reloads the counters each time the panel is shown, following the seeding in DailyTask:
		// slot 1 uses Clearance for ids up to 3 and PerfectClearance otherwise, slot 2 uses
		// KillEnemy, slot 3 uses the DialyKill key for its id, and slot 4 uses DailyBoss for ids
		// up to 2 and DailyLucky otherwise.
		UpdataAward();
		ShopEventListener.is_haveMilitary = false;
		GameData.SetInt(DailyTask.RealArray[2],GameData.GetInt("KillEnemy"));
		//刷新过关相应的任务

		if(GameData.GetInt(DailyTask.IdArray[1])<=3){
			GameData.SetInt(DailyTask.RealArray[1],GameData.GetInt("Clearance"));
		}else{
			GameData.SetInt(DailyTask.RealArray[1],GameData.GetInt("PerfectClearance"));
		}
		GameData.SetInt(DailyTask.RealArray[3],GameData.GetInt(TaskData.Instance().DialyKill[GameData.GetInt(DailyTask.IdArray[3])]));
		//生存关闭任务
		if(GameData.GetInt(DailyTask.IdArray[4])<=2){
			GameData.SetInt(DailyTask.RealArray[4],GameData.GetInt("DailyBoss"));
		}else{
			GameData.SetInt(DailyTask.RealArray[4],GameData.GetInt("DailyLucky"));
		}
	}
	/// <summary>
	/// Finds the button by name and pays only from state 1, adding the task's award to gold and
	/// then passing both totals to Economy.
	/// </summary>
	void GetButtonClick(GameObject button){
		for(int i=0;i<getBtnOb.Length;i++){
			if(button.name==getBtnOb[i].name){
				btnIndex=i;
				break;
			}
		}
		if(GameData.GetInt("GetGold"+btnIndex.ToString())==1){
			GameData.SetInt("GetGold"+btnIndex.ToString(),2);
			GameData.SetInt("gold",GameData.GetInt("gold")+GameData.GetInt(DailyTask.AwardArray[btnIndex]));
			Economy.UpGold(GameData.GetInt("gold"));
			Economy.UpDiamond(GameData.GetInt("diamond"));			
		}
		RefreshDailyTask();
	}
	
	void RefreshDailyTask(){		
		// Fixed at five slots to match the DailyTask arrays, so every inspector array here needs
		// at least five entries.
		for(int i=0;i<5;i++){
			describeOb[i].GetComponent<UILabel>().text=DailyTask.DescribeArray[i];
			scheduleOb[i].GetComponent<UILabel>().text="("+GameData.GetInt(DailyTask.RealArray[i])+"/"+GameData.GetInt(DailyTask.GoalArray[i])+")";	
			rewardNumOb[i].GetComponent<UILabel>().text=GameData.GetInt(DailyTask.AwardArray[i]).ToString();					
		}	
		UpdataAward();
	}	
}
