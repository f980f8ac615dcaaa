/*
 * Grows the fifth stage card as the PanelMove view nears stop 1360*scale, and accepts a click only
 * once settled there. A click stores BigLevel 5 and loads ChoiceSLevel.
 */
using UnityEngine;

public class Stagehit4 : MonoBehaviour {
	
	bool tiaozhuan;
	public float scaleX;
	private float scale;
	public Transform trans;
	public PanelMove move_;
	/// <summary>
	/// 1360
	/// </summary>
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		scale=trans.localScale.x/scaleX;
		Vector4 v=move_.cliprange;

		if(v.x>1190*scale&&v.x<=1530*scale)
		{
			// With scale 1 and x=1275, t is 1-85/170=0.5, so the card is 326.4 by 183.6. It is
			// clickable only when t is exactly 1.
			float t=1-(int)(Mathf.Abs(1360*scale-v.x))/(170*scale);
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
			GameData.SetInt("BigLevel",5);
			Application.LoadLevelAsync("ChoiceSLevel");
		}
	}
}
