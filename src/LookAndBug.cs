/*
 * Holds static tables for the shop's weapon panel. On Start it sets the Weapon7 purchase flag to 1
 * when the Recharge key is 1.
 */
using UnityEngine;

/// <summary>
/// 商店的武器面板（GameObject "Weapons"）：武器购买标记、武器描述索引和所选武器。
/// </summary>
public class LookAndBug : MonoBehaviour {

	//武器购买标记的存档键，值 > 0 为已购买
	public static string[] ButtonName = new string[]{"Weapon0","Weapon1","Weapon2","Weapon3",
	                                                 "Weapon4","Weapon5","Weapon6","Weapon7",
	                                                 "Weapon8","Weapon9","Weapon10","Weapon11",
	                                                 "Weapon12","Weapon13","Weapon14","Weapon15"};

	//武器索引 -> 描述/贴图索引（Loading.textureName），同类武器共用描述；不用金币买的六个武器（0、1、3、7、12、13）是 0、1、3、7
	public static int[] DescribeNum = new int[]{0,1,2,3,4,5,6,7,6,8,9,10,0,1,11,12};

	//当前选中的武器
	public int select_num;

	void Start() {
		//面板不在场时付款的充值礼包，在这里补送武器
		if (GameData.GetInt("Recharge") == 1) {
			// Recharge is not reset here, so every Start while it is 1 sets Weapon7 to 1 again,
			// which leaves the value unchanged.
			RechargeWeapon();
		}
	}

	//条的宽度（满条 340）
	public static void FilledTexture(Transform t, float width) {
		// Only the x scale changes; y and z are kept.
		t.localScale = new Vector3(width, t.localScale.y, t.localScale.z);
	}

	//充值礼包：送武器 7（吉庆龙马炮）
	public void RechargeWeapon() {
		GameData.SetInt(ButtonName[7], 1);
	}
}
