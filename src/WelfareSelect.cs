/*
 * Wires a welfare screen's buttons: button 0 returns to the scene saved under lastScene, and
 * buttons 1 to 3 each show one of three detail panels and hide the other two.
 */
using UnityEngine;

public class WelfareSelect : MonoBehaviour {
	public GameObject[] Button;
	public GameObject[] showDetail;
	
	void Start () {
		for(int i=0;i< Button.Length;i++){
			switch(i){
			case 0:
				UIEventListener.Get(Button[i]).onClick = Back;
				break;
			case 1:
				UIEventListener.Get(Button[i]).onClick = DailyLandSelect;
				// Panel 0 starts visible and the others hidden; showDetail needs at least three
				// entries, and buttons past index 3 get no handler.
				showDetail[i-1].SetActive(true);
				break;
			case 2:
				UIEventListener.Get(Button[i]).onClick = DailyTaskSelect;
				showDetail[i-1].SetActive(false);
				break;
			case 3:
				UIEventListener.Get(Button[i]).onClick = LottoSelect;
				showDetail[i-1].SetActive(false);
				break;
			default:
				break;
			}
		}
	}
	
	void Update () {
	}
	
	void Back(GameObject ob){
		Application.LoadLevelAsync(GameData.GetString("lastScene"));
	}
	void DailyLandSelect(GameObject ob){
		
		showDetail[0].SetActive(true);
		showDetail[1].SetActive(false);
		showDetail[2].SetActive(false);
	}
	void DailyTaskSelect(GameObject ob){
		showDetail[0].SetActive(false);
		showDetail[1].SetActive(true);
		showDetail[2].SetActive(false);
	}
	void LottoSelect(GameObject ob){
		showDetail[0].SetActive(false);
		showDetail[1].SetActive(false);
		showDetail[2].SetActive(true);
	}
}
