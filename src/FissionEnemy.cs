/*
 * On death this enemy hides its renderer and spawns smog once. After 0.45 s of dying it splits
 * into two new enemies that carry on along the tail of its path. Each child's type is drawn by
 * weight from ProduceEnemy.fissionRate, and its attributes come from that type's row in
 * ProduceEnemy.EnemyData. Its path ends at a random child of pathEnd, and it is added to
 * ProduceEnemy.enemyArray.
 */
using UnityEngine;

public class FissionEnemy : BaseEnemy {
	private GameObject littleFission;
	public GameObject smog;
	private float time;
	
	void Start(){
		littleFission=Resources.Load("Prefabs_Monster/Z1_zombie_Z012a") as GameObject;
		Init();
	}
	
	public override void Die ()
	{
		render.enabled=false;
		time+=Time.deltaTime;
		if(smog != null){
			NGUITools.PlaySound(Resources.Load("Audio/Sound/fissionZombie") as AudioClip);
			GameObject newInstance=Instantiate(smog,transform.position,Quaternion.identity) as GameObject;
			Destroy(newInstance,1.5f);
			// Clearing smog makes the sound and effect happen only on the first Die call, while
			// time keeps accumulating over later calls.
			smog=null;
		}
		if(time>=0.45f){
		
			// With Path.Length 10 and percent 0.35, pathLength is 0.1 and 0.65/0.1 truncates to 6
			// segments.
			float pathLength=1.0f/Path.Length;
			int segments=(int)((1-percent)/pathLength);
			
			// A zero result becomes 1 so each child gets at least one step; the upper bound is
			// segments itself, so larger values pass unchanged.
			segments = Mathf.Clamp(segments,1,segments);
			
			InstantiateFission(segments,2);
			
			doTask(4);
			
			base.Die ();
		}
		
	
	
	}
	void InstantiateFission(int segments,int count){	
		
		for(int i=0;i!=count;i++){
			Vector3 randomPos=Random.insideUnitSphere*0.5f;
			randomPos.y=0;
			// Weighted pick from fissionRate. With weights {50,30,20} and a roll of 65: 65-50=15,
			// then 15-30<0, so enemyIndex=1. If the roll outlasts every weight, enemyIndex stays 0.
			int  rate=Random.Range(0,100);
			int enemyIndex=0;
			for(int j=0;j!=ProduceEnemy.fissionRate.Count;j++){
				rate-=ProduceEnemy.fissionRate[j];
				if(rate < 0){
					enemyIndex=j;
					break;
				}
			}
			
			GameObject newInstance=Instantiate(ProduceEnemy.instance.zombie[enemyIndex],transform.position+randomPos,transform.rotation) as GameObject;
			FissionPath(newInstance.GetComponent<BaseEnemy>(),segments,enemyIndex);
			Debug.Log("type:"+newInstance.name);
		}
	}
	void FissionPath(BaseEnemy enemy,int length,int enemyIndex)
	{
		Transform path_end=ProduceEnemy.instance.pathEnd.GetChild(Random.Range(0,ProduceEnemy.instance.pathEnd.childCount));		
		enemy.end=path_end;
		// Index 0 is the child's spawn point. Indices 1 to length copy the last length waypoints
		// of this enemy's path, each with up to 0.2 units of horizontal jitter. The final slot is
		// then replaced with the chosen end. With this path of 12 and length 6, the child path has
		// 7 points: path[1] comes from this.path[6] and the last copy from this.path[11].
		Vector3[] path=new Vector3[length+1];		
		path[0]=enemy.transform.position;
		for(int i=1;i!=path.Length;i++)
		{			
			Vector3 randomPos=Random.insideUnitSphere*0.2f;
			randomPos.y=0;
			path[i]=this.path[this.path.Length-path.Length+i]+randomPos;;
		}
		path[path.Length-1]=path_end.position;
		enemy.path=path;
		
		// EnemyData columns 1, 4, 0, 3 and 2 feed the BaseAttributes constructor in that order.
		BaseAttributes attributes=new BaseAttributes((int)ProduceEnemy.EnemyData[enemyIndex][1],(int)ProduceEnemy.EnemyData[enemyIndex][4],
		(int)ProduceEnemy.EnemyData[enemyIndex][0],ProduceEnemy.EnemyData[enemyIndex][3], (int)ProduceEnemy.EnemyData[enemyIndex][2]);
		Debug.Log("attributes:"+attributes.ToString());
		enemy.attributes=attributes;
		
		ProduceEnemy.enemyArray.Add(enemy);
	}
}
