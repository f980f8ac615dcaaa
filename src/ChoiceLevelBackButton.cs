using UnityEngine;

public class ChoiceLevelBackButton : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		void OnPress()
		{
				// Pressed sprite; OnRelease puts back the idle one.
				gameObject.GetComponent<UISprite>().spriteName="ui2_38";
		}
		void OnRelease()
		{
				// Idle sprite, restored when the press ends.
				gameObject.GetComponent<UISprite>().spriteName="ui2_49";
		}
}
