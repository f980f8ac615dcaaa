/*
 * A timed effect on an enemy: Start caches the BaseEnemy, lets subclasses set up in Init, then
 * removes this component after enchanting.time seconds. enchanting must be assigned before Start
 * runs.
 */
using UnityEngine;

[RequireComponent(typeof(BaseEnemy))]
[AddComponentMenu("Zombie/Debuff/Base Enchanting")]
public class EnchantingBuff : MonoBehaviour {
	
	public EnchantingSkill enchanting{get;set;}	
	protected BaseEnemy enemy;	
	void Start () {
		enemy=GetComponent<BaseEnemy>();
		Init();
		Destroy(this,enchanting.time);
	}
	
	protected virtual void Init(){}
}
