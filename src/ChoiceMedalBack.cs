using UnityEngine;

public class ChoiceMedalBack : MonoBehaviour {
	public UISprite sprite;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)&&this.gameObject.active&&collider.enabled)//监听在活动状态
		{
			OnClick();
		}
	}
	/// <summary>
	/// The Escape key reaches this only while the object is active and its collider is enabled, so
	/// it stays inert while the overlay is open.
	/// </summary>
	void OnClick(){
		 Application.LoadLevel("WorldMap");
	}

	/// <summary>
	/// Dims the button while it is held down.
	/// </summary>
	void OnPress(bool isPressed){
		if (isPressed) {
			sprite.alpha=0.3f;		
		}
		else {
			sprite.alpha=1.0f;
		}
	}
}
