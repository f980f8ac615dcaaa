/*
 * Blinks the button's surrounding lights until the button is clicked, then opens the slot panel.
 * Update lights the even and odd entries of lights_obj in turn for 0.2 seconds each while the
 * static isClick_levels is false. OnClick sets that flag, which leaves the lights as they are. It
 * also activates SlotObj and disables the screen's colliders, so only the slot panel takes input.
 * ExitLevels later clears the flag and re-enables the colliders.
 */
using UnityEngine;

public class BeginLevels : MonoBehaviour {
	
	public GameObject SlotObj;
	public BoxCollider Levels_self;
	public BoxCollider back;
	public BoxCollider smallOne;
	public BoxCollider smallTwo;
	public BoxCollider smallThree;
	public BoxCollider smallFour;
	public BoxCollider smallFive;
	public BoxCollider smallSix;
	public BoxCollider goOne;
	public BoxCollider huodong;
	public BoxCollider goTwo;
	/// <summary>
	/// Static so ExitLevels can clear it. Start resets it because static values outlive a scene
	/// reload.
	/// </summary>
	public static bool isClick_levels=false;
	
	public GameObject [] lights_obj;//按钮外面光圈
	private float time_up;
	// Use this for initialization
	void Start () {
		time_up=0;
		isClick_levels=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isClick_levels)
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
			// On the frame time_up reaches 0.4 neither branch above runs, so the lights keep their
			// last state for that frame before the cycle restarts.
			if(time_up>=0.4f)
			{
				time_up=0;
			}
		}
	}
	
	void OnClick(){
		isClick_levels=true;
		Time.timeScale = 1.0f;
		SlotObj.SetActive(true) ;
		Levels_self.enabled=false;
		back.enabled = false;
		smallOne.enabled = false;
		smallTwo.enabled = false;
		smallThree.enabled=false;
		smallFour.enabled = false;
		smallFive.enabled = false;
		smallSix.enabled = false;
		huodong.enabled=false;
		goOne.enabled=false;
		goTwo.enabled=false;
		LottoIn.isStart_=false;
	}
}
