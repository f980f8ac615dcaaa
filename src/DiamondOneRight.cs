/*
 * Handles a click on the option shown by DOnename_right. While rockbegin.isMove is false, a click
 * sets isOneRight, clears the other five static flags and resets the sprites so that only
 * DOnename_right shows as down.
 */
using UnityEngine;

public class DiamondOneRight : MonoBehaviour
{

	public static bool isOneRight ;

	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;
	// Use this for initialization
	void Start()
	{
		isOneRight = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		if (rockbegin.isMove == false)
		{
			// After these six assignments, isOneRight is the only flag among the six classes left
			// set.
			isOneRight = true;
			
			GoldLeft.isLeft = false;
			GoldRight.isRight = false;
			
			DiamondOneLeft.isOneLeft = false;
			DiamondTwoLeft.isTwoLeft = false;
			DiamondTwoRight.isTwoRight = false;

			name_left.spriteName = "leftnormal";
			name_right.spriteName = "rightnormal";
			
			DOnename_left.spriteName = "leftnormal";
			// The name "righdown" is used here as it stands, and this is the only sprite this
			// handler sets to a down state.
			DOnename_right.spriteName = "righdown";
			
			DTwoname_left.spriteName = "leftnormal";
			DTwoname_right.spriteName = "rightnormal";

		}
	}
}
