/*
 * Lets the player open the chapter shown on a horizontally dragged panel that snaps to pages. Each
 * frame derives a scale ratio, reads the panel's clip x, and sets isMoveEnd once the panel is
 * released on a page boundary (multiples of 340 × scale). OnClick then only acts when isMoveEnd is
 * set: it stores the page number as "BigLevel" and loads the ChoiceSLevel scene.
 */
using UnityEngine;

public class ChoiceLevelGo : MonoBehaviour {
		
		public UIDraggablePanel draggablepanel;

		public UIPanel uipanel;
		private bool isMoveEnd;
		
		public float scaleX;
		private float scale;
		public Transform trans;
		private Vector4 cliprange;

		// Use this for initialization
		void Start () {
				
		}
	
		// Update is called once per frame
		void Update ()
		{
				
				float old_x = trans.localScale.x;
				// For example, a localScale.x of 0.5 with scaleX 1 gives scale 0.5, so page
				// boundaries fall at 0, 170, 340 and so on.
				scale =  old_x / scaleX;
				

				cliprange = uipanel.clipRange;

				if (draggablepanel.isPressed ()) {
						isMoveEnd = false;
				} else if ((int)cliprange.x == 0 || (int)cliprange.x == (int)(340*scale) || (int)cliprange.x == (int)(680*scale) || (int)cliprange.x == (int)(1020*scale) || (int)cliprange.x == (int)(1360*scale) || (int)cliprange.x == (int)(1700*scale)) {
						isMoveEnd = true;
				}
		}
		void OnClick()
		{
				if(isMoveEnd)
						{
								// Integer division; with scale 1 and clip x 680 this gives 680 /
								// 340 + 1 = 3.
								int bigLevel=(int)cliprange.x/(int)(340*scale)+1;
								GameData.SetInt("BigLevel",bigLevel);
								
								Application.LoadLevelAsync("ChoiceSLevel");
								Debug.LogError(GameData.GetInt("BigLevel"));
						}
		}

}
