/*
 * Draws a whole number as a row of digit sprites under the Gold object, first deleting any digit
 * sprites already there; Start draws the inspector value ShowNum once.
 */
using UnityEngine;
using System.Collections;
public class DailyGoldNum : MonoBehaviour {
	public UIAtlas at;
	public GameObject Gold;
	public int ShowNum;
	/// <summary>
	/// The digit value is the index, so entry 0 is the sprite for zero.
	/// </summary>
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
		// Digits are collected least significant first, and the loop runs at least once, so 0
		// still gives one digit. Example: 305 gives 5,0,3.
		ArrayList digits = new ArrayList();
		while (true) {
			int value = num % 10;
			digits.Add(value);
			num /= 10;
			if (num == 0)
				break;
		}
		// Walks the list backwards so the leading digit sits at x=0, with slots 25 units apart; a
		// 1 gets a narrower 12-wide scale and a 6-unit shift to the right.
		for (int i = digits.Count - 1; i >= 0; i--) {
			UISprite digitSprite = NGUITools.AddSprite(Gold,at, GoldNum[(int)digits[i]]);
			digitSprite.MakePixelPerfect();
			if((int)digits[i]==1){
				digitSprite.transform.localScale=new Vector3(12,21,1);
				digitSprite.transform.localPosition=new Vector3((float)(digits.Count-i-1)*25+6,0,0);
			}else{
				digitSprite.transform.localScale=new Vector3(21,21,1);
				digitSprite.transform.localPosition=new Vector3((float)(digits.Count-i-1)*25,0,0);
			}
			digitSprite.name="Gold"+(digits.Count-i-1);
			digitSprite.depth=2;
		}
	}
}
