using UnityEngine;
using System.Collections;
/// <summary>
/// Draws an integer as one digit sprite per decimal digit, most significant first.
/// </summary>
public class DailyGoldNum : MonoBehaviour {
	public UIAtlas at;
	public GameObject Gold;
	public int ShowNum;
	private string[] GoldNum=new string []{"numb_nq10","numb_nq1","numb_nq2","numb_nq3","numb_nq4",
		"numb_nq5","numb_nq6","numb_nq7","numb_nq8","numb_nq9"};
	// Use this for initialization
	void Start () {
		ShowGold(ShowNum);
	}
	public void ShowGold(int num){
		foreach (Transform t in Gold.transform) {
			Destroy(t.gameObject);
		}
		ArrayList arr = new ArrayList();
		// The do-while form yields one digit for 0, so zero still draws a sprite.
		while (true) {
			int value = num % 10;
			arr.Add(value);
			num /= 10;
			if (num == 0)
				break;
		}
		for (int i = arr.Count - 1; i >= 0; i--) {
			UISprite cate = NGUITools.AddSprite(Gold,at, GoldNum[(int)arr[i]]);
			cate.MakePixelPerfect();
			// Digit 1 is narrower: 12 wide, shifted by 6, while other digits are 21 wide;
			// positions still step by slot.
			if((int)arr[i]==1){
				cate.transform.localScale=new Vector3(12,21,1);
				cate.transform.localPosition=new Vector3((float)(arr.Count-i-1)*25+6,0,0);
			}else{
				cate.transform.localScale=new Vector3(21,21,1);
				cate.transform.localPosition=new Vector3((float)(arr.Count-i-1)*25,0,0);
			}
			cate.name="Gold"+(arr.Count-i-1);
			cate.depth=2;
		}
	}
}
