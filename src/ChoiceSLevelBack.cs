using UnityEngine;

public class ChoiceSLevelBack : MonoBehaviour {
	public UISprite sprite;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape counts only while this back button is active and clickable, so the open overlay
		// blocks it.
		if(Input.GetKeyDown(KeyCode.Escape)&&this.gameObject.active&&collider.enabled)//监听在活动状态
		{
			OnClick();
		}
	}
	/// <summary>
	/// Returns to the stage strip screen.
	/// </summary>
	void OnClick(){
		Application.LoadLevel("ChoiceMedal");
	}
	
	void OnPress(bool isPressed){
		if (isPressed) {
			sprite.alpha=0.3f;		
		}
		else {
			sprite.alpha=1.0f;
		}
	}
}
