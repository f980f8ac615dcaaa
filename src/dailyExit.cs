/*
 * Closes the daily-task panel: re-enables the five menu colliders, destroys the panel object, then
 * shows newYearOb if it is set. Escape does the same while this button is active and enabled, and
 * the sprite dims while pressed.
 */
using UnityEngine;

public class DailyExit : MonoBehaviour {
	public GameObject daily;
	public BoxCollider begin_;
	public BoxCollider shop_;
	public BoxCollider set_;
	public BoxCollider about_;	
	public BoxCollider email_;
	public UISprite sprite;

	public GameObject newYearOb;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)&&gameObject.active&&collider.enabled)
		{
			OnClick();
		}
	}

	void OnClick()
	{
		about_.enabled = true;
		begin_.enabled = true;
		shop_.enabled = true;
		set_.enabled = true;
		email_.enabled = true;
		Destroy(daily);
		if(newYearOb!=null)
			newYearOb.SetActive(true);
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
