/*
 * Grows the last stage card as the PanelMove view nears stop 1700*scale, and accepts a click only
 * once settled there. A click stores BigLevel 6 and loads ChoiceSLevel.
 */
using UnityEngine;

public class Stagehit5 : MonoBehaviour {
	
	bool tiaozhuan;
	public float scaleX;
	private float scale;
	public Transform trans;
	public PanelMove move_;
	/// <summary>
	/// 1700
	/// </summary>
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		scale=trans.localScale.x/scaleX;
		Vector4 v=move_.cliprange;

		// PanelMove caps x at 1700*scale, so only the lower half of this range occurs.
		if(v.x>1530*scale&&v.x<=1870*scale)
		{
			// With scale 1 and x=1615, t is 1-85/170=0.5, so the card is 326.4 by 183.6.
			float t=1-(int)(Mathf.Abs(1700*scale-v.x))/(170*scale);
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
			GameData.SetInt("BigLevel",6);
			Application.LoadLevelAsync("ChoiceSLevel");
		}
	}
}
