/*
 * Grows the third stage card as the PanelMove view nears stop 680*scale, and accepts a click only
 * once settled there. A click stores BigLevel 3 and loads ChoiceSLevel.
 */
using UnityEngine;

public class Stagehit2 : MonoBehaviour {
	
	bool tiaozhuan;
	public float scaleX;
	private float scale;
	public Transform trans;
	public PanelMove move_;
	/// <summary>
	///680
	/// </summary>
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		scale=trans.localScale.x/scaleX;
		Vector4 v=move_.cliprange;

		if(v.x>510*scale&&v.x<=850*scale)
		{
			// With scale 1 and x=595, t is 1-85/170=0.5, so the card is 326.4 by 183.6. It is
			// clickable only when t is exactly 1.
			float t=1-(int)(Mathf.Abs(680*scale-v.x))/(170*scale);
			transform.localScale=new Vector3(272+108.8f*t,153+61.2f*t,1);
			if(t==1)
				tiaozhuan=true;
			else
				tiaozhuan=false;
		}
		else 
		{
			transform.localScale=new Vector3(272,153,1);
			tiaozhuan=false;
		}
	}
	
	void OnClick()
	{
		if(tiaozhuan)
		{
			NGUITools.PlaySound(Resources.Load("Audio/click") as AudioClip);
			GameData.SetInt("BigLevel",3);
			Application.LoadLevelAsync("ChoiceSLevel");
		}
	}
}
