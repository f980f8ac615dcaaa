/*
 * A plain enemy: Start runs the base Init and Die defers entirely to the base.
 */
using UnityEngine;

[AddComponentMenu("Zombie/Enemy/Normal")]
public class NormalEnemy : BaseEnemy {
	void Start(){
		Init();
	}
	
	public override void Die ()
	{
		
		base.Die ();
	}
}
