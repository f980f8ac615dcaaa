/*
 * Handles a click on one of six selectable options. While rockbegin.isMove is false, a click sets
 * this class's static flag, clears the five flags owned by the other option classes and repaints
 * all six shared sprites.
 */
using UnityEngine;

public class DiamondOneLeft: MonoBehaviour 
{

	public static bool isOneLeft ;

	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;

	// Use this for initialization
	void Start()
	{
		isOneLeft = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		// When rockbegin.isMove is true the click is ignored, so flags and sprites stay as they
		// were.
		if (rockbegin.isMove == false)
		{
			isOneLeft = true;
			
			GoldLeft.isLeft = false;
			GoldRight.isRight = false;
			
			DiamondOneRight.isOneRight = false;
			DiamondTwoLeft.isTwoLeft = false;
			DiamondTwoRight.isTwoRight = false;
			
			name_left.spriteName = "leftnormal";
			name_right.spriteName = "rightnormal";
			
		
			// Of the six sprites, only this one is set to the down state; the other five are reset
			// to normal.
			DOnename_left.spriteName = "leftdown";
			DOnename_right.spriteName = "rightnormal";
			
			
			DTwoname_left.spriteName = "leftnormal";
			DTwoname_right.spriteName = "rightnormal";
			
		}
	}
}
