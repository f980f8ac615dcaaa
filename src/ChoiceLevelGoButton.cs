using UnityEngine;

public class ChoiceLevelGoButton : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		void OnPress()
		{
				// Pressed sprite; OnRelease puts back the idle one.
				gameObject.GetComponent<UISprite>().spriteName="ui2_158";
		}
		void OnRelease()
		{
				// Idle sprite, restored when the press ends.
				gameObject.GetComponent<UISprite>().spriteName="ui2_164";
		}
}
