/*
 * Closes the mail view by re-enabling the five menu colliders and sending ExitMailView up the
 * hierarchy; Escape takes the same path.
 */
using UnityEngine;

public class EmailExit : MonoBehaviour {
	public BoxCollider about_;
	public BoxCollider set_;
	public BoxCollider shop_;
	public BoxCollider email_;	
	public BoxCollider begin_;
	public UISprite sprite;
	void Update()
	{
		// Escape counts only while this button is active and its collider enabled, so a hidden
		// view is not closed.
		if(Input.GetKeyDown(KeyCode.Escape)&&gameObject.active&&collider.enabled)
		{
			OnClick();
		}
	}
	void OnClick()
	{
		about_.enabled = true;
		set_.enabled = true;
		shop_.enabled = true;
		email_.enabled = true;		
		begin_.enabled = true;

		SendMessageUpwards("ExitMailView");
	}

	void OnPress(bool isPressed)
	{
		if (isPressed) {
			sprite.alpha=0.3f;
		}
		else
		{
			sprite.alpha=1f;
		}
	}
}
