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

		// The wall's health as a share of its maximum, e.g. 500 of 1000 fills half the bar.
		sprite.fillAmount = (float)Defense.instanse.health / Defense.instanse.healthMax;
	}
}
