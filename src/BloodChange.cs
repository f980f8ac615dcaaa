using UnityEngine;

public class BloodChange : MonoBehaviour {
	private float Currentlife;//当前生命值

	// Use this for initialization
	void Start () 
	{
		Currentlife = GameData.GetInt("health");
	}
	
	// Update is called once per frame
	void Update () 
	{
		//获取当前生命值并更新血条
		Currentlife = Defense.instanse.health;
		// The health ratio is scaled to a 340-unit bar: 500 of 1000 health fills 170.
		LookAndBug.FilledTexture(transform,Currentlife/Defense.instanse.healthMax *340);
	}
}
