/*
 * Handles a click on the option shown by name_left. While rockbegin.isMove is false, a click sets
 * isLeft, clears the five other static option flags and resets all sprites to normal except
 * name_left.
 */
using UnityEngine;

public class GoldLeft: MonoBehaviour 
{

	public static bool isLeft ;

	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;

	// Use this for initialization
	void Start()
	{
		isLeft = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		// The guard stops the selection from changing while rockbegin.isMove is true.
		if (rockbegin.isMove == false)
		{
			isLeft = true;
			
			GoldRight.isRight = false;
			
			DiamondOneLeft.isOneLeft = false;
			DiamondOneRight.isOneRight = false;
			DiamondTwoLeft.isTwoLeft = false;
			DiamondTwoRight.isTwoRight = false;
			
			// Here the down state goes on name_left, unlike in the diamond handlers, so the
			// pressed sprite follows whichever class was clicked.
			name_left.spriteName = "leftdown";
			name_right.spriteName = "rightnormal";
			
			DOnename_left.spriteName = "leftnormal";
			DOnename_right.spriteName = "rightnormal";
			
			DTwoname_left.spriteName = "leftnormal";
			DTwoname_right.spriteName = "rightnormal";
			
		}
	}
}
