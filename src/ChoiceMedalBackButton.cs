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
	void OnPress(){
	 
		this.gameObject.GetComponent<UISprite>().spriteName="ui2_38";
	}
	
	void OnRelease(){
		 
		this.gameObject.GetComponent<UISprite>().spriteName="ui2_49";
	}
}
