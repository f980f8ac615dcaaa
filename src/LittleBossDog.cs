/*
 * An enemy that hits cannot kill: Hit subtracts damage but keeps health at 1 or more and returns
 * false. Reaching the path end puts it in the die state with hits and collider off, and dying
 * spawns smog.
 */
using UnityEngine;

public class LittleBossDog : BaseEnemy {
	public GameObject smog;
	public override void Die(){
		Instantiate(smog,transform.position,Quaternion.identity);
		base.Die();
	}
	public override bool Hit (int damage)
	{
		attributes.health-=damage;		
		if(attributes.health<=0){
			attributes.health=1;
		}		
		return false;
	}
	protected override void reachEnd ()
	{
		hitDamage=null;
		state =State.die;
		collider.enabled=false;
	}
	public override void OnShock ()
	{
	}
	public override void Frozen ()
	{
	}
}
