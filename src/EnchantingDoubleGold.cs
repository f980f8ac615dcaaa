/*
 * Only caches its BaseEnemy in Start and has no per-frame behaviour.
 */
using UnityEngine;

public class EnchantingDoubleGold : EnchantingBuff {
	void Start(){
		enemy=GetComponent<BaseEnemy>();
	}
	void Update () {
		
	}
}
