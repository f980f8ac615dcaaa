/*
 * Handles a click on the option shown by name_right. A click while rockbegin.isMove is false sets
 * isRight, clears the other five option flags and shows only name_right as down.
 */
using UnityEngine;

public class GoldRight : MonoBehaviour
{

	public static bool isRight ;

	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;
	
	// Use this for initialization
	void Start()
	{
		isRight = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		if (rockbegin.isMove == false)
		{
			// Each of the six handlers sets its own flag and clears the other five, so after any
			// accepted click exactly one flag is true.
			isRight = true;
			
			GoldLeft.isLeft = false;
			
			DiamondOneLeft.isOneLeft = false;
			DiamondOneRight.isOneRight = false;
			DiamondTwoLeft.isTwoLeft = false;
			DiamondTwoRight.isTwoRight = false;
			
			name_left.spriteName = "leftnormal";
			// "righdown" is the only down sprite this handler sets.
			name_right.spriteName = "righdown";
			
			DOnename_left.spriteName = "leftnormal";
			DOnename_right.spriteName = "rightnormal";
			
			DTwoname_left.spriteName = "leftnormal";
			DTwoname_right.spriteName = "rightnormal";
		}
	}
}
