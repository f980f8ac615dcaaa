/*
 * A boss clone that starts invisible, waits one second of running play, then shows its effects and
 * renderer and plays a "crazy" clip. After that clip it loops "attack", firing one projectile per
 * cycle. Update only advances while the game state is RUN; otherwise animation is disabled and the
 * countdown pauses. Hit always returns false, and Frozen and OnShock do nothing.
 */
using UnityEngine;

public class CloneBossDoom : BaseEnemy
{
	public GameObject longAttack;
	public Transform swordPos;
	
	private bool isAttack;
	public int damage{get;set;}
	
	private float blinkTime=1;
	private bool isAppear;
	public GameObject[] effect;//出现特效
	
	void Start () {
		render.enabled=false;
		
		isAttack=false;
		state=State.idle;
		animation.Stop();
		
	}
	public override void Update(){
		if(TotalManager.GAMESTATE == GameState.RUN)
		{
			animation.enabled=true;
			
			blinkTime-=Time.deltaTime;
			if (blinkTime<=0&&!isAppear) 
			{
				collider.enabled=true;
				for (int i = 0; i != effect.Length; i++) {
					effect[i].SetActive(true);
				}
				render.enabled=true;
				// From here on, hits go to Hit, which rejects every one by returning false.
				hitDamage=Hit;
				isAppear=true;
				
				animation.Play("crazy");
				Invoke("RampageSound",0.2f);
			}
			else if(animation.isPlaying==false&&blinkTime<=0)
			{
				// Once the appear clip has finished, nothing is playing, so the attack clip starts
				// and state becomes attack.
				animation.Play("attack");
				state=State.attack;
			}
			switch (state) {
			case State.idle:
				 
				break;
			case State.attack:
				Attack();
				break;
			
			}
		}
		else 
		{
			animation.enabled=false;	
		}
		
	}
	public override  void Attack(){
		// At 40% of the attack clip one projectile is spawned at swordPos carrying this clone's
		// damage. isAttack blocks repeats until the clip time reaches its length, where time is
		// rewound to 0 so the next cycle fires again. A 2 s clip fires at 0.8 s.
		if (animation["attack"].time>=animation["attack"].length*0.4f&&!isAttack) {
				GameObject go=(Instantiate(longAttack,swordPos.position,Quaternion.identity))as GameObject;
				
				SwordCurve sc=go.AddComponent<SwordCurve>();
				sc.damage=damage;
				isAttack=true;
		}
		else if(animation["attack"].time>=animation["attack"].length)
		{
			
				animation["attack"].time=0;
			
				isAttack=false;
		}
	
	}
	public override  bool Hit(int damage){
		return false;
	}
	
	public override void Frozen ()
	{
	}
	
	public override void OnShock ()
	{
	}
}
