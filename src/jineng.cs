/*
 * Fills a skill's power bar over k seconds while the background sprite is not ui_205, and marks
 * the skill ready once the bar is full. On press it passes its parent's name to
 * TotalManager.ReleaseSkill, and on release it resets the bar.
 */
using UnityEngine;

public class jineng : MonoBehaviour {
	public GameObject Power;
	public GameObject background;
	public float k;
	private float curr_k;
	private bool CheckSkill;
	private bool isValue;
	void Start ()
	{
		curr_k = 0;
		isValue = false;
	}
	// Update is called once per frame
	void Update ()
	{
		if (background.GetComponent<UISprite> ().spriteName != "ui_205") {
			if (Power.GetComponent<UISprite> ().fillAmount < 1) {
				curr_k += Time.deltaTime;
				// A k of zero gives infinity, which the check below sets back to 1.
				Power.GetComponent<UISprite> ().fillAmount = curr_k / k;
			}
			if (Power.GetComponent<UISprite> ().fillAmount >= 1) {
				Power.GetComponent<UISprite> ().fillAmount = 1;
				isValue = true;
			}
		}
	}
	void OnPressed ()
	{
		if (isValue) {
			CheckSkill = true;
			TotalManager.ReleaseSkill (this.gameObject.transform.parent.name);
		}
	}
	void OnRelease ()
	{
		if (CheckSkill) {
			Power.GetComponent<UISprite> ().fillAmount = 0;
			CheckSkill = false;
			isValue = false;
			curr_k = 0;
		}
	}
}
