using UnityEngine;

public class ChoiceLevelBackButton : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		void OnPress(bool isPressed)
		{
				// Pressed sprite; the release (OnPress false) goes to OnRelease for the idle one.
				if(isPressed)
						gameObject.GetComponent<UISprite>().spriteName="ui2_38";
				else
						OnRelease();
		}
		void OnRelease()
		{
				// Idle sprite, restored when the press ends.
				gameObject.GetComponent<UISprite>().spriteName="ui2_49";
		}
}
