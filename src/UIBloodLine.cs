using UnityEngine;

public class UIBloodLine : MonoBehaviour {

	UISprite sprite;
	
	void Start () {

		sprite = GetComponent<UISprite>();

		InvokeRepeating( "SetBlood",0f, 0.3f );
	}
	
	void Update () {
	}

	private void SetBlood(){

		// The saved integer goes straight into fillAmount, so any value of 1 or more shows a full
		// bar.
		sprite.fillAmount = GameData.GetInt( "Health" );
	}
}
