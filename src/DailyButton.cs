/*
 * Saves the current scene name under lastScene, then starts loading the Daily scene
 * asynchronously.
 */
using UnityEngine;

public class DailyButton : MonoBehaviour {
	void OnClick ()
	{
		GameData.SetString("lastScene", Application.loadedLevelName);
		Application.LoadLevelAsync("Daily");
	}
}
