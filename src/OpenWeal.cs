using UnityEngine;

public class OpenWeal : MonoBehaviour
{
	public GameObject[] Produce;//0:輪盤掉落獎勵
	/// <summary>
	/// Kill target of the lucky round by LuckyTime, where index = LuckyTime - 1 (the sixth and later use the last).
	/// </summary>
	public static short[] LuckyEnemyMax = new short[5] {200,400,600,800, 1000};
	public static short[] EnemyHealth = new short[6]{300,900,900,1500,1500,2500};
	/// <summary>
	/// Gem rewards by LuckyTime for health above 95%, above 80% and above 50%.
	/// </summary>
	byte[] diamond_sss = new byte[6] {5,10,10,15,15,20};
	byte[] diamond_ss = new byte[6] {3,5,5,10,10,15};
	byte[] diamond_s = new byte[6] {2,3,3,4,4,5};

    void Awake()
    {
		int n = Random.Range(0,3);
		GameData.SetInt("WealLevel",0);
		if(!GameData.HasKey("LuckyTime"))
			GameData.SetInt("LuckyTime",0);
		// The count goes up by one per call and is capped at 6.
		int t_lucky = GameData.GetInt("LuckyTime");
		t_lucky++;
		if(t_lucky>6)
			t_lucky = 6;
		GameData.SetInt("LuckyTime",t_lucky);
		GameData.SetInt("LuckyEnemyMax",LuckyEnemyMax[Mathf.Min(t_lucky,LuckyEnemyMax.Length)-1]);
		Produce[0].SetActive(true);
    }

	int MoneyCount()
	{
		// Integer percentage of base health left. Anything at 50% or below pays 1.
		int t_rate = Defense.instanse.health*100/Defense.instanse.healthMax;
		int luckyTime = GameData.GetInt("LuckyTime");
		if(t_rate >95)
			return diamond_sss[luckyTime-1];
		else if(t_rate >80)
			return diamond_ss[luckyTime-1];
		else if(t_rate>50)
			return diamond_s[luckyTime-1];
		else
			return 1;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
