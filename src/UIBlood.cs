using UnityEngine;

/// <summary>
/// Shows current/max defence health every frame, so Defense.instanse must exist before the first
/// Update.
/// </summary>
public class UIBlood : MonoBehaviour {

    UILabel lable;

	void Start () {
        lable = GetComponent<UILabel>();
	
	}
	
	// Update is called once per frame
	void Update () {

        lable.text = Defense.instanse.health.ToString() + "/" + Defense.instanse.healthMax;
	}
}
