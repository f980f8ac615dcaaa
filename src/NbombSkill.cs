using UnityEngine;

/// <summary>
/// A saved "Boom" value of 0 shows the locked skill icon; any other value activates every bomb
/// object.
/// </summary>
public class NbombSkill : MonoBehaviour {

	public UISprite sprite_;
	public GameObject[] nbombObj_;

	// Use this for initialization
	void Start () {
	
		if( GameData.GetInt( "Boom" ) == 0 ){

			sprite_.spriteName = "jinenglan_suoding";

		}else{

			for( int i = 0, length = nbombObj_.Length; i < length; i++ ){

				nbombObj_[ i ].SetActive( true );
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
