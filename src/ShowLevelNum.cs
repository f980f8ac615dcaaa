using UnityEngine;

public class ShowLevelNum : MonoBehaviour {

	/// <summary>
	/// Sprite names indexed by digit, which covers stage numbers 0 to 9.
	/// </summary>
	private string [] NumName={

		"numb_0","numb_1",
		"numb_2","numb_3",
		"numb_4","numb_5",
		"numb_6","numb_7",
		"numb_8","numb_9"
	};
	// Use this for initialization
	void Start () {
		// A BigLevel outside 0 to 9 throws an index error.
		gameObject.GetComponent<UISprite>().spriteName=NumName[GameData.GetInt("BigLevel")];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
