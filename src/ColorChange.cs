using UnityEngine;

/// <summary>
/// Pulses a texture's alpha from 0 to 1 and back at one unit per second.
/// </summary>
public class ColorChange : MonoBehaviour {
	UITexture checkIcon;
	bool isChange=true;
	// Use this for initialization
	void Start () {
		checkIcon=this.GetComponent<UITexture>();
		// Starts invisible. The first frame drops to 0 or below, which flips the pulse to fade in.
		checkIcon.alpha=0;
	}
	
	// Update is called once per frame
	void Update () {
			if(isChange)
			{
				checkIcon.alpha -= (1.0f*Time.deltaTime);
				if(checkIcon.alpha<=0){
					isChange=false;
				}
			}
			else{
				checkIcon.alpha += (1.0f*Time.deltaTime);
				if(checkIcon.alpha>=1){
					isChange=true;
				}
			}
	}
}
