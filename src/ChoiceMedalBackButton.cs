using UnityEngine;

/// <summary>
/// Swaps between the pressed and released sprite names.
/// </summary>
public class ChoiceMedalBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress(bool isPressed){
		if(isPressed)
			this.gameObject.GetComponent<UISprite>().spriteName="ui2_38";
		else
			OnRelease();
	}
	
	void OnRelease(){
		 
		this.gameObject.GetComponent<UISprite>().spriteName="ui2_49";
	}
}
