/*
 * Runs a two-pointer double-or-nothing game. Once one of the side flags on GoldLeft, GoldRight,
 * DiamondOneLeft, DiamondOneRight, DiamondTwoLeft or DiamondTwoRight is set, a click starts a
 * five-second pointer animation, and the stop settles the stake. OnClick only checks that some
 * flag is set and that the balance covers the stake; nothing is deducted at the start. Update
 * alternates the left and right pointers, fast for four seconds and slower for one. It then draws
 * a number, places the pointer with odds that depend on the chosen side, shows that side's label,
 * and adds or subtracts the stake with the matching win or lose panel.
 */
using UnityEngine;

public class rockbegin : MonoBehaviour
{
	//表指针objleft:左边内圈，objright:右边外圈，objmid:两圈相交
	public GameObject objleft;
	public GameObject objright;
	public GameObject objmid;

	//金币不足提示，钻石不足提示
	public GameObject NEnoughGold;
	public GameObject NEnoughDiamond;

	//表盘红色标识labe,;左右两边分别为红色边
	public GameObject labe;
	public GameObject labelleft;
	public GameObject labelright;

	//下面六个表示赢or输
	public GameObject goldlose;
	public GameObject goldwin;
	public GameObject diamondwinone;
	public GameObject diamondloseone;
	public GameObject diamondwintwo;
	public GameObject diamondlosetwo;
	
	public GameObject tips;
	
	/// <summary>
	/// Set in OnClick and cleared at the stop; it also keeps OnClick from restarting a spin
	/// mid-run.
	/// </summary>
	public static bool isMove;
	/// <summary>
	/// isleft_ records where the pointer stopped, and it is written only when a side flag is set at
	/// the stop.
	/// </summary>
	bool isBegin,isleft_;
	/// <summary>
	/// speedTime times one left/right swap cycle and endTime times the whole spin. Only endTime is
	/// reset at the stop, so the next spin's first swap can start mid-cycle.
	/// </summary>
	float speedTime , endTime;
	int randNum;

	//不同材料对应的花费
	//金币:800，钻石：4or10
	int NeedGold;
	int NeedDiamondOne;
	int NeedDiamondTwo;
	
	// Use this for initialization
	void Start ()
	{
		isBegin = false;
		isMove = false;
		isleft_=false;
		randNum=0;

		//初始化花费
		NeedGold = 800;
		NeedDiamondOne = 4;
		NeedDiamondTwo = 10;
	}

	// Update is called once per frame
	void Update ()
	{
		//转动持续5秒后停止
		if(isMove)
		{
			//转动时隐藏中间指针
			objmid.SetActive(false);

			// Every result panel and label is hidden on each frame of the spin, so the last
			// outcome disappears as soon as a spin starts.
			speedTime+=Time.deltaTime;
			endTime+=Time.deltaTime;
			labe.SetActive(false);
			labelleft.SetActive(false);
			labelright.SetActive(false);
			goldwin.SetActive(false);
			goldlose.SetActive(false);
			diamondwinone.SetActive(false);
			diamondloseone.SetActive(false);
			diamondwintwo.SetActive(false);
			diamondlosetwo.SetActive(false);

			//前4秒指针快速交替
			if(endTime<4f)
			{
				// In the fast phase the pointer shows left for 0.15 s, then right for 0.15 s; the
				// frame that passes 0.3 only resets the timer.
				if(speedTime<0.15f&&speedTime>=0f){
					//指针在左边
					objleft.SetActive(true);
					objright.SetActive(false);
				}else if(speedTime<0.3f&&speedTime>=0.15){
					//指针在右边
					objleft.SetActive(false);
					objright.SetActive(true);
				}else if(speedTime>=0.3f){
					speedTime=0f;
				}	
			}
			else if(endTime >=4f && endTime<5f)
			{
				//指针走慢点
				if(speedTime<0.3f&&speedTime>=0f)
				{
					// The slow phase, from 4 s to 5 s, doubles each half to 0.3 s.
					objleft.SetActive(true);
					objright.SetActive(false);
				}else if(speedTime<0.6f&&speedTime>=0.3){
					objleft.SetActive(false);
					objright.SetActive(true);
				}else if(speedTime>=0.6f){
					speedTime=0f;
				}		
			}
			else if(endTime >=5f)
			{
				//停下来，绘出本次转动能产出的金币或钻石
				endTime=0;
				isMove=false;
				// Below a threshold the pointer goes left. The thresholds are 4000 for gold left
				// (40% left), 6000 for gold right (60% left, so 40% right), 2000 for diamond left
				// and 8000 for diamond right. The chosen side therefore wins 40% of gold spins and
				// 20% of diamond spins; for example, gold right with 7000 lands right and wins.
				randNum = Random.Range (0, 10000);
				Debug.Log(randNum);
				if(GoldLeft.isLeft)
				{
					if(randNum < 4000)
					{
						objleft.SetActive(true);
						isleft_=true;
						objright.SetActive(false);
					}
					else
					{
						objright.SetActive(true);
						isleft_=false;
						objleft.SetActive(false);
					}
				}
				else if(GoldRight.isRight)
				{
					if(randNum < 6000)
					{
						objleft.SetActive(true);
						isleft_=true;
						objright.SetActive(false);
					}
					else
					{
						objright.SetActive(true);
						isleft_=false;
						objleft.SetActive(false);
					}	
				}
				// Diamond stakes of both sizes share the same 20/80 odds.
				if(DiamondOneLeft.isOneLeft||DiamondTwoLeft.isTwoLeft)
				{
					if(randNum < 2000)
					{
						objleft.SetActive(true);
						isleft_=true;
						objright.SetActive(false);
					}
					else
					{
						objright.SetActive(true);
						isleft_=false;
						objleft.SetActive(false);
					}
				}
				else if(DiamondOneRight.isOneRight||DiamondTwoRight.isTwoRight)
				{
					if(randNum < 8000)
					{
						objleft.SetActive(true);
						isleft_=true;
						objright.SetActive(false);
					}
					else
					{
						objright.SetActive(true);
						isleft_=false;
						objleft.SetActive(false);
					}
				}

				//停下后显示指针所在一侧的标记
				if(isleft_)
				{
					labelleft.SetActive(true);
					labelright.SetActive(false);
				}
				else
				{
					labelright.SetActive(true);
					labelleft.SetActive(false);				
				}

				//判断stop后是在哪个区域，如何实现加减对应材料数以及选择出现对应的win和lose
				if(GoldLeft.isLeft)
				{
					// A pointer on the chosen side adds the stake; otherwise the stake is
					// subtracted. For example, 1000 gold on gold left that ends right drops to
					// 200. Gold is checked before diamond, and within each stake, left is checked
					// before right.
					if(isleft_)
					{
						GameData.SetInt("gold", GameData.GetInt("gold") + NeedGold);
						goldwin.SetActive(true);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}
					else
					{
						// The only balance check is the one in OnClick at spin start; this line
						// subtracts without another check.
						GameData.SetInt("gold", GameData.GetInt("gold") - NeedGold);
						goldwin.SetActive(false);
						goldlose.SetActive(true);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}

				}
				else if(GoldRight.isRight)
				{
					if(isleft_){
						GameData.SetInt("gold", GameData.GetInt("gold") - NeedGold);
						goldwin.SetActive(false);
						goldlose.SetActive(true);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}
					else
					{
						GameData.SetInt("gold", GameData.GetInt("gold") + NeedGold);
						goldwin.SetActive(true);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}
				}
				else if(DiamondOneLeft.isOneLeft){
					if(isleft_)
					{
						// Diamond stakes pay and cost NeedDiamondOne (4) or NeedDiamondTwo (10) by
						// the same left/right rule as gold.
						GameData.SetInt("diamond", GameData.GetInt("diamond") + NeedDiamondOne);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(true);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);

					}
					else
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondOne);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(true);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}

				}
				else if(DiamondOneRight.isOneRight)
				{
					if(isleft_)
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondOne);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(true);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}
					else
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") + NeedDiamondOne);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(true);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(false);
					}

				}
				else if(DiamondTwoLeft.isTwoLeft)
				{
					if(isleft_)
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") + NeedDiamondTwo);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(true);
						diamondlosetwo.SetActive(false);
					}
					else{
						GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondTwo);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(true);
					}
				}
				else if(DiamondTwoRight.isTwoRight)
				{
					if(isleft_)
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondTwo);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(false);
						diamondlosetwo.SetActive(true);
					}
					else
					{
						GameData.SetInt("diamond", GameData.GetInt("diamond") + NeedDiamondTwo);
						goldwin.SetActive(false);
						goldlose.SetActive(false);
						diamondwinone.SetActive(false);
						diamondloseone.SetActive(false);
						diamondwintwo.SetActive(true);
						diamondlosetwo.SetActive(false);
					}
				}
			}	
		}
	}
		
	/// <summary>
	/// Starts a spin only when idle, re-evaluating the flags on each click in the order gold,
	/// 4-diamond, 10-diamond.
	/// </summary>
	void OnClick()
	{
		if(!isMove)
		{
			// If no side flag is set, shows tips and starts nothing.
			if(!GoldLeft.isLeft&&!GoldRight.isRight&&!DiamondOneLeft.isOneLeft&&!DiamondOneRight.isOneRight&&!DiamondTwoLeft.isTwoLeft&&!DiamondTwoRight.isTwoRight){
				tips.SetActive(true);
			}else if(GoldLeft.isLeft||GoldRight.isRight){
				// A stake equal to the balance is allowed; for example, exactly 800 gold starts a
				// spin that can end at 0 or 1600.
				if(GameData.GetInt("gold")>= NeedGold){
					isMove=true;
					NEnoughGold.SetActive(false);
					NEnoughDiamond.SetActive(false);		
				}else{
					NEnoughGold.SetActive(true);
					NEnoughDiamond.SetActive(false);
				}
				// tips is hidden whether or not the balance was enough, since a side was chosen.
				tips.SetActive(false);
			}else if(DiamondOneLeft.isOneLeft||DiamondOneRight.isOneRight){
				if(GameData.GetInt("diamond")>= NeedDiamondOne){
					isMove=true;
					NEnoughGold.SetActive(false);
					NEnoughDiamond.SetActive(false);
				}else{
					NEnoughGold.SetActive(false);
					NEnoughDiamond.SetActive(true);
				}

				tips.SetActive(false);
			}else if(DiamondTwoLeft.isTwoLeft||DiamondTwoRight.isTwoRight){
				if(GameData.GetInt("diamond")>= NeedDiamondTwo){
					isMove=true;
					NEnoughGold.SetActive(false);
					NEnoughDiamond.SetActive(false);
				}else{
					NEnoughGold.SetActive(false);
					NEnoughDiamond.SetActive(true);
				}
				tips.SetActive(false);
			}
		}	
	}
}
