/*
 * On half of the toggle: Start styles sprite_on from BackGroundMusic. A click while music is off
 * stores 1, resumes audio through Replay and swaps both sprites.
 */
using UnityEngine;

public class MusicOnButton : MonoBehaviour {
	public GameObject sprite_on;
	public GameObject sprite_off;
	// Use this for initialization
	void Start () {
		if(GameData.GetInt("BackGroundMusic")!=0)
		{
			// Music on gives sprite_on the selected btn_yx look at 19x21 scale; music off gives
			// the clickable btn_wx look at 11x11.
			sprite_on.transform.localScale = new Vector3(19,21,1);
			sprite_on.GetComponent<UISprite>().spriteName="btn_yx";			
		}
		else
		{
			sprite_on.transform.localScale = new Vector3(11,11,1);
			sprite_on.GetComponent<UISprite>().spriteName="btn_wx";			
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnClick()
	{			
		if(sprite_on.GetComponent<UISprite>().spriteName == "btn_wx")
		{
			sprite_on.transform.localScale = new Vector3(19,21,1);
			sprite_on.GetComponent<UISprite>().spriteName="btn_yx";
			GameData.SetInt("BackGroundMusic",1);
			AudioManager.Instance.Replay();
			sprite_off.transform.localScale = new Vector3(11,11,1);
			sprite_off.GetComponent<UISprite>().spriteName="btn_wx";
		}
	}
}
