/*
 * Handles a click on the option shown by DTwoname_right. A click while rockbegin.isMove is false
 * sets isTwoRight, clears the other five option flags and repaints the six sprites with only
 * DTwoname_right down.
 */
using UnityEngine;

public class DiamondTwoRight : MonoBehaviour 
{

	public static bool isTwoRight ;

	public UISprite name_left;
	public UISprite name_right;
	
	public UISprite DOnename_left;
	public UISprite DOnename_right;
	
	public UISprite DTwoname_left;
	public UISprite DTwoname_right;
	// Use this for initialization
	void Start()
	{
		// Statics outlive a scene in Unity, so Start clears this flag in case it was set earlier;
		// each other class clears its own flag the same way.
		isTwoRight = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	void OnClick()
	{
		if (rockbegin.isMove == false)
		{
			isTwoRight = true;
			
			GoldLeft.isLeft = false;
			GoldRight.isRight = false;
			
			DiamondOneLeft.isOneLeft = false;
			DiamondOneRight.isOneRight = false;
			DiamondTwoLeft.isTwoLeft = false;
			
			name_left.spriteName = "leftnormal";
			name_right.spriteName = "rightnormal";
			
			DOnename_left.spriteName = "leftnormal";
			DOnename_right.spriteName = "rightnormal";
			
			DTwoname_left.spriteName = "leftnormal";
			// Only this sprite is set to the down state in this handler.
			DTwoname_right.spriteName = "righdown";
		}
	}
}
