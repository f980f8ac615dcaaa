/*
 * Handles a click on the option shown by DTwoname_left. It follows the same pattern as the other
 * option handlers: set its own static flag, clear the other five, and mark only its own sprite as
 * down.
 */
using UnityEngine;

public class DiamondTwoLeft : MonoBehaviour 
{
	
	public static bool isTwoLeft ;
	
	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;
	// Use this for initialization
	void Start()
	{
		isTwoLeft = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		// Clicks are ignored while rockbegin.isMove is true, so the current selection cannot
		// change then.
		if (rockbegin.isMove == false)
		{
			isTwoLeft = true;
			
			GoldLeft.isLeft = false;
			GoldRight.isRight = false;
			
			DiamondOneLeft.isOneLeft = false;
			DiamondOneRight.isOneRight = false;
			DiamondTwoRight.isTwoRight = false;
			
			name_left.spriteName = "leftnormal";
			name_right.spriteName = "rightnormal";
			
			DOnename_left.spriteName = "leftnormal";
			DOnename_right.spriteName = "rightnormal";
			
			// The down state moves to DTwoname_left, and every sprite of the other options is set
			// back to normal.
			DTwoname_left.spriteName = "leftdown";
			DTwoname_right.spriteName = "rightnormal";
		}
	}
}
