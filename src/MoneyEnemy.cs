using UnityEngine;

/// <summary>
/// A time-limited bonus enemy whose behaviour depends on type. A "GoldZombie" ignores damage and
/// pays gold every getMoneyEachCount hits. A "DiamondGold" pays eachGetMoney diamonds when
/// DieCommon runs, and other types take damage normally. Attack simply calls Die. While the game
/// runs, destroyTime counts down, showing a disappear effect at 1 s and dying at 0.
/// </summary>
public class MoneyEnemy : BaseEnemy {
	public string type;
	

	public int getMoneyEachCount=2;
	public int eachGetMoney=10;
	private int totalHitCount;
	
	
	public float destroyTime=10.0f;
	public GameObject effectDisappear;
	private GameObject deadEffect;
	
	public override void Attack ()
	{
		Die();
	}
	
	
	/// <summary>
	/// Turns off hits and the collider and raises BufferEnemy by one up to UIRage.MaxBufferEnemy.
	/// The kill is counted in zombieDieCount and TowerControl.num_doublehit.
	/// </summary>
	public override void DieCommon ()
	{
		hitDamage=null;
		state =State.die;
		collider.enabled=false;
		doTask(0);
		if(is_shock)
		{
			Shock.instance.Disappear(head_pos);
		}
		if(GameData.GetInt("BufferEnemy") < UIRage.MaxBufferEnemy){
			GameData.SetInt("BufferEnemy",GameData.GetInt("BufferEnemy")+1);
		}
		if(type=="DiamondGold"){
				
			GameData.SetInt("diamond",GameData.GetInt("diamond")+eachGetMoney);
			ShowAddGold.Instance.ShowGetSurprise(transform.position,eachGetMoney,2);
			NGUITools.PlaySound(Resources.Load("Audio/Sound/pickMoney") as AudioClip);
		}
		TotalManager.zombieDieCount++;
		TowerControl.num_doublehit++;
	}
	public override bool Hit (int damage)
	{
		if(type=="GoldZombie"){
			totalHitCount++;
			if(totalHitCount>=getMoneyEachCount)
			{
				totalHitCount=0;
				// With eachGetMoney 10 and Buffer3 1.5 this pays 15, added to saved gold and to
				// this run's zombieCoin.
				int money=(int)(eachGetMoney*GameData.GetFloat("Buffer3"));
				GameData.SetInt("gold",GameData.GetInt("gold") + money);
				TotalManager.zombieCoin += money;
				NGUITools.PlaySound(Resources.Load("Audio/Sound/pickMoney") as AudioClip);
				ShowAddGold.Instance.ShowGetSurprise(transform.position,money,1);
			}
			return false;
		}
		else 
		{
			return base.Hit(damage);
		}		
	}
	public override void Update(){
		base.Update();						
		if(TotalManager.GAMESTATE == GameState.RUN)
		{
			destroyTime-=Time.deltaTime;
		}
		if(destroyTime<=1&&effectDisappear!=null)
		{
			// The effect is created at the skinned mesh's root bone and parented so it follows the
			// enemy; clearing effectDisappear makes it spawn only once.
			deadEffect=Instantiate(effectDisappear,((SkinnedMeshRenderer)render).rootBone.position,Quaternion.identity)as GameObject;
			deadEffect.transform.parent=transform;
			effectDisappear=null;
		}
		if(destroyTime<=0)
		{
			Die();
		} 		
	}
	public override void Die ()
	{
		if(deadEffect!=null)
		{
			// Unparents the disappear effect before the base death runs, so it no longer follows
			// this enemy's transform.
			deadEffect.transform.parent=null;
		}
		base.Die ();
	}
}
