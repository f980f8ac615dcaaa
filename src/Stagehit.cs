/*
 * Grows the first stage card as the PanelMove view nears stop 0, and accepts a click only once the
 * view has settled there. A click plays a sound, stores BigLevel 1 and loads ChoiceSLevel.
 */
using UnityEngine;

public class Stagehit : MonoBehaviour {
	bool tiaozhuan;
	public float scaleX;
	private float scale;
	public Transform trans;
	public PanelMove move_;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		scale=trans.localScale.x/scaleX;
		Vector4 v=move_.cliprange;

		 if(v.x>-170*scale&&v.x<=170*scale)
		{
			// t reaches 1 only when |x| truncates to 0, so clicks work only within one unit of the
			// stop.
			float t=1-(int)(Mathf.Abs(v.x))/(170*scale);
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
			GameData.SetInt("BigLevel",1);
			Application.LoadLevelAsync("ChoiceSLevel");
		}
	}
}
