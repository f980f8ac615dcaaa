using UnityEngine;

/// <summary>
/// Fills the rage bar from the saved "BufferEnemy" value.
/// </summary>
public class RageChange : MonoBehaviour {

	private float CurrentRage;					//当前愤怒值
	private float MaxRage = 300f;				//最大愤怒值		

	// Use this for initialization
	void Start () {
	
		CurrentRage = GameData.GetInt( "BufferEnemy" );		

		// Replaces the 300 default; a zero maximum gives a non-finite fill.
		MaxRage = UIRage.MaxBufferEnemy;
	}
	
	// Update is called once per frame
	void Update () {
	
		//更新当前愤怒值
		CurrentRage = GameData.GetInt( "BufferEnemy" );

		//改变填料坐标
		LookAndBug.FilledTexture(transform, ( CurrentRage / MaxRage ) * 340 );
	}
}
