using UnityEngine;

/// <summary>
/// Shows the loading object if one is assigned, then loads the level screen in the background.
/// </summary>
public class ChoiceMedalEasy : MonoBehaviour {
	public GameObject loading;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		if(loading!=null)
			loading.SetActive(true);
		Application.LoadLevelAsync("ChoiceSLevel");
	}
}
