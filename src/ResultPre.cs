/*
 * Waits for the first tap (touch 0 beginning on Android, the left mouse button elsewhere), then
 * shows the result object, hides itself and sets the RESULT state.
 */
using UnityEngine;

public class ResultPre : MonoBehaviour {

	public GameObject resultOb;

	void Update () {

		if( Application.platform == RuntimePlatform.Android ){

			if( Input.touchCount > 0 ){

				if( Input.GetTouch( 0 ).phase == TouchPhase.Began ){

					resultOb.SetActive( true );
					this.gameObject.SetActive( false );

					TotalManager.GAMESTATE = GameState.RESULT;

				}
			}

		}else{

			if( Input.GetMouseButtonDown( 0 ) ){

				resultOb.SetActive( true );
				this.gameObject.SetActive( false );

				TotalManager.GAMESTATE = GameState.RESULT;
			}



		}
	}
}
