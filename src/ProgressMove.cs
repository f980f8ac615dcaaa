/*
 * Lights up to five progress skulls as the share of zombies killed reaches each 20% step.
 */
using UnityEngine;

public class ProgressMove : MonoBehaviour {

	//最大击杀僵尸个数
	private float MaxZombieNum;
	//当前击杀僵尸个数
	private float CurrentZombieNum;

	public UISprite[] sprite_array;
	private float Value;								//百分比

	void Start () {

		//初始化击杀僵尸数量最大值
		MaxZombieNum = TotalManager.zombieNumMax;
		Value = 0f;
	}

	void Update () {
	
		//当前击杀僵尸数量
		CurrentZombieNum = TotalManager.zombieNum;

		//击杀僵尸占总场景僵尸百分比
		Value = ( CurrentZombieNum / MaxZombieNum ) * 100f;

		if( Value >= 20f ){

			sprite_array[ 0 ].spriteName = "kulou_1";
		}

		if( Value >= 40f ){

			sprite_array[ 1 ].spriteName = "kulou_1";
		}

		if( Value >= 60f ){

			sprite_array[ 2 ].spriteName = "kulou_1";
		}

		if (Value >= 80f){

			sprite_array[ 3 ].spriteName = "kulou_1";
		}

		if (Value >= 100f){

			sprite_array[ 4 ].spriteName = "kulou_1";
		}
	}
}
