/*
 * An enemy whose death swells and shrinks its model in stages while the die clip plays at double
 * speed. When the clip ends, it damages the defense if it died within 3 units of the tower. It
 * also plays an explosion sound and spawns an optional effect, then hands off to the base death.
 */
using UnityEngine;

[AddComponentMenu("Zombie/Enemy/Fatty")]
public class FattyEnemy : BaseEnemy {
	public GameObject effect_die;
	
	float Die_Distance=3.0f;
	private Vector3 vce=new Vector3(0,0,5.5f);
	
	void Start(){
		vce=TotalManager.instance.towerPosition.position;
		Init();		
		animation["die"].speed=2.0f;
	}
	
	public override void Die ()
	{
		//变化
		if(animation["die"].time>=animation["die"].length*0.45f && animation["die"].time< animation["die"].length * 0.65f)
		{
			// From 45% to 65% of the clip each axis grows by 0.5 per second. It then shrinks by
			// 0.4 until 85%, and grows by 0.8 until the clip ends.
			transform.localScale+=new Vector3(0.5f,0.5f,0.5f)* Time.deltaTime;
		}
		else if(animation["die"].time>=animation["die"].length * 0.65f && animation["die"].time< animation["die"].length * 0.85f)
		{
			transform.localScale-=new Vector3(0.4f,0.4f,0.4f)* Time.deltaTime;
		}
		else if(animation["die"].time>=animation["die"].length * 0.85f && animation["die"].time< animation["die"].length)
		{
			transform.localScale+=new Vector3(0.8f,0.8f,0.8f)* Time.deltaTime;
		}
		if(!animation.IsPlaying("die")){
			
			doTask(2);
			
			// vce held the tower position; it becomes the offset from the tower to this enemy, so
			// its magnitude is the distance tested against Die_Distance.
			vce=transform.position-vce;
			
			if(vce.magnitude<Die_Distance){
				Defense.instanse.DefenseHit(10);
			}
			NGUITools.PlaySound(Resources.Load("Audio/Sound/fattyZombieBoom") as AudioClip);
			
			if(effect_die!=null){
				Instantiate(effect_die,transform.position,Quaternion.identity);
			}
			
			base.Die ();			
			
		}
	}	
}
