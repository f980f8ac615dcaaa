/*
 * Clicking this mail entry disables the five menu button colliders so they ignore input while mail
 * is open; its sprite dims to 0.3 alpha while pressed.
 */
using UnityEngine;

public class EmailEnter : MonoBehaviour {
	public BoxCollider about_;
	public BoxCollider set_;
	public BoxCollider shop_;
	public BoxCollider email_;	
	public BoxCollider begin_;
	public UISprite sprite;
	void OnClick()
	{
		about_.enabled = false;
		set_.enabled = false;
		shop_.enabled = false;
		email_.enabled = false;
		begin_.enabled = false;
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
