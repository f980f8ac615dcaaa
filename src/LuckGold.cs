/*
 * Redraws GoldButton.LucyNum as digit sprites under Gold every frame, after destroying the
 * previous ones.
 */
using UnityEngine;
using System.Collections;

public class LuckGold : MonoBehaviour {
	
	public UIAtlas atlas;
	public GameObject Gold;
	private string[] GoldNum = new string[]{
		"numb_10","numb_1","numb_2","numb_3","numb_4","numb_5","numb_6","numb_7","numb_8","numb_9",};
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		ShowGold (GoldButton.LucyNum);
	}

	public void ShowGold(int num){
		foreach(Transform item in Gold.transform){
			Destroy(item.gameObject);
		}
		ArrayList digits = new ArrayList ();
		// Digits come out least significant first; because the break follows the add, 0 still
		// yields one digit.
		while(true){
			int digit = num % 10;
			digits.Add(digit);
			num/=10;
			if(num==0)break;
		}

		// Walks the digits most significant first; for example, 460 gives numb_4 at x -46, numb_6
		// at -23 and numb_10 at 0.
		for(int s = digits.Count-1;s>=0;s--){
			UISprite sprite = NGUITools.AddSprite(Gold,atlas,GoldNum[(int)digits[s]]);			
			sprite.MakePixelPerfect();
			sprite.transform.localScale = new Vector3(25,30,1);
			sprite.name="Gold"+(digits.Count-s-1);
			sprite.transform.localPosition = new Vector3(-s*23,0.0f,-16);
		}
	}
}
