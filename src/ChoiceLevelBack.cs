using UnityEngine;

public class ChoiceLevelBack : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		void OnClick()
		{
				// Returns to the medal screen; nothing from this screen is saved first.
				Application.LoadLevel("ChoiceMedal");
		}
}
