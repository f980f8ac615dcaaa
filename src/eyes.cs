/*
 * Pulses a title sprite by fading its alpha to 0 and back to 1 while change_ is true.
 */
using UnityEngine;

public class Eyes : MonoBehaviour {

	private bool isChange = true;
	/// <summary>
	/// Static, so all instances share it, and every instance's Start sets it true again.
	/// </summary>
	public static bool change_;
	//设置标题按钮渐变
	void Start () {
		change_ = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(change_)
		{
			if(isChange)
			{
				// At one unit per second, a full fade out and back takes about two seconds.
				gameObject.GetComponent<UISprite>().alpha -= 1.0f * Time.deltaTime;
				if(gameObject.GetComponent<UISprite>().alpha <= 0)
				{
					isChange = false;
				}
			}
			else
			{
				gameObject.GetComponent<UISprite>().alpha += 1.0f * Time.deltaTime;
				if(gameObject.GetComponent<UISprite>().alpha >= 1)
				{
					isChange = true;
				}
			}
		}
	}
}
