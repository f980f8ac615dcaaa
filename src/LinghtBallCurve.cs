/*
 * A projectile that registers in ProduceEnemy.enemyWeapon and eases in from its spawn point to
 * half a unit above the tower. The flight takes distance/5 seconds, so 10 units takes 2 s, and
 * DefenseHit is invoked once that time has passed.
 */
using UnityEngine;

public class LinghtBallCurve : SwordCurve {
	// Use this for initialization
	void Start () {
		disappearEffect=Resources.Load("Prefabs_Effect/WeaponDisappear") as GameObject;		
		ProduceEnemy.enemyWeapon.Add(this);		
		startPos=transform.position;
		
		endPos=TotalManager.instance.towerPosition.position+new Vector3(0,0.5f,0);			
		
		float dis=Vector3.Distance(startPos,endPos);
		float t=dis/5;		
		
		iTween.MoveTo(gameObject,iTween.Hash("position",endPos,"time",t,"easetype",iTween.EaseType.easeInQuad));
		
		Invoke("DefenseHit",t);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
