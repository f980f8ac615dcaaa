using UnityEngine;

/// <summary>
/// Generic pressed feedback for NGUI buttons: 0.3 alpha while held.
/// </summary>
public class OnPressAlpha : MonoBehaviour {

	public UISprite sprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress( bool isPressed ){

		if( isPressed ){

			sprite.alpha = 0.3f;

		}else{

			sprite.alpha = 1f;

		}
	}
}
