using UnityEngine;

/// <summary>
/// Alternates two sprites every 0.2 s, a 0.4 s blink cycle.
/// </summary>
public class LightContorl : MonoBehaviour {
	
	public UISprite light;
	float time;
	
	// Use this for initialization
	void Start () {
		time = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		time+=Time.deltaTime;
		if(time>=0&&time<0.2f){
			light.spriteName = "main_lighting";
		}else if(time<0.4f&&time>=0.2f){
			light.spriteName = "main_alighting";
		}
		if(time>=0.4f){
			time = 0;
		}
	}
}
