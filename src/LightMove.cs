using UnityEngine;

/// <summary>
/// Slides the light down at 100 units per second and jumps back after 168 units, so the loop lasts
/// about 1.68 seconds.
/// </summary>
public class LightMove : MonoBehaviour {
	public Vector3 StartPos;
	public Vector3 CurrentPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(StartPos.y-CurrentPos.y<168)
		{
			CurrentPos[1]-=100*Time.deltaTime;
			gameObject.transform.localPosition=CurrentPos;
		}
		else {
			CurrentPos=StartPos;
			gameObject.transform.localPosition=CurrentPos;
		}
	}
}
