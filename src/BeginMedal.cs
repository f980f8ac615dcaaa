/*
 * Does the same as BeginLevels for the medal screen: it blinks alternate lights_obj entries every
 * 0.2 seconds until clicked. On click it clears Eyes.change_, activates slotObj and disables that
 * screen's colliders. ExitMedal reverses all of this.
 */
using UnityEngine;

public class BeginMedal : MonoBehaviour {

	public GameObject slotObj;
	public BoxCollider medal_self;
	public BoxCollider back;
	public BoxCollider easy;
	public BoxCollider mid;
	public BoxCollider hard;
	public BoxCollider huodong;
	public GameObject [] lights_obj;//按钮外面光圈
	private float time_up;
	/// <summary>
	/// Static so ExitMedal can clear it to restart the blinking. Start resets it because static
	/// values outlive a scene reload.
	/// </summary>
	public static bool isClick_=false;
	// Use this for initialization
	void Start () {
		time_up=0;
		isClick_=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isClick_)
		{
			time_up+=Time.deltaTime;
			
			if(time_up>=0 && time_up<0.2f)
			{
				for(int i=0;i<lights_obj.Length;i+=2)
				{
					lights_obj[i].SetActive(true);
				}
				
				for(int i=1;i<lights_obj.Length;i+=2)
				{
					lights_obj[i].SetActive(false);
				}
			}
			else if(time_up>=0.2f && time_up<0.4f)
			{
				for(int i=1;i<lights_obj.Length;i+=2)
				{
					lights_obj[i].SetActive(true);
				}
				
				for(int i=0;i<lights_obj.Length;i+=2)
				{
					lights_obj[i].SetActive(false);
				}
			}		
			if(time_up>=0.4f)
			{
				time_up=0;
			}
		}	
	}
	
	void OnClick(){
		isClick_=true;
		Eyes.change_=false;
		Time.timeScale = 1.0f;
		slotObj.SetActive(true) ;
		medal_self.enabled=false;
		huodong.enabled=false;
		back.enabled = false;
		easy.enabled = false;
		mid.enabled=false;
		hard.enabled = false;
		LottoIn.isStart_=false;
	}
}
