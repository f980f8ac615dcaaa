/*
 * Runs the 4-diamond spin of a three-reel spin screen: a click pays, draws the prize at once and
 * starts the animation, and Update credits the prize when the animation ends. The three spin
 * buttons exclude each other through their static busy flags, each checked before starting and
 * cleared only when that button's reel stops. Update flashes the button for 0.25 s, then spins the
 * middle reel (tex_two) for one more second.
 */
using UnityEngine;


public class DiamonButtonOne : MonoBehaviour {
	
	public UISprite gold_bg;
	public UISprite diaOne_bg;
	public UISprite diaTwo_bg;
	public UISprite sprite_four;

	public GameObject NEnoughGold;
	public GameObject NEnoughDiamond;
	//红边计时罗盘
	public GameObject winGold;
	public GameObject Goldlable;
	//蓝边罗盘
	public GameObject winGoldUp;
	public GameObject winDiamondOne;
	public GameObject winDiamondOneUp;
	public GameObject winDiamondTwo;
	public GameObject winDiamondTwoUp;
	//钻石标识
	public GameObject diamondlable;

	private int randomNum;
	private float time_speed;
	private float time_end;
	private float time_rotate;
	public bool isRotate;
	/// <summary>
	/// Static so GoldButton and DiamonButtonTwo can read it and refuse to start while this spin
	/// runs.
	/// </summary>
	public static bool isClickOne=false;
	public static int LuckNumOne=0;
	private int NeedDiamondOne;
	/// <summary>
	/// Counts spins started on this instance; once nonzero it stays so, and the win panels show at
	/// each later stop.
	/// </summary>
	private int CountOne;
	public UILabel diamondOneLabel;
	public UILabel windiamondone;
	public UILabel windiamondoneup;

	//三个罗盘
	public UITexture tex_one;
	public UITexture tex_two;
	public UITexture tex_three;
	public Texture[] texture_one;
	public Texture[] texture_two;
	public Texture[] texture_three;
		
	// Use this for initialization
	void Start () 
	{
		NeedDiamondOne = 4;
		diamondOneLabel.text = (GameData.GetInt("diamond")).ToString();

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isClickOne)
		{
			if(isRotate)
			{
				time_rotate += Time.deltaTime;
				// Flash in 0.04 s steps: btn_lg, btn_lg1, btn_lg2, btn_lg1, then btn_lg until 0.25
				// s; clearing isRotate lets the reel block below start in the same frame.
				if(time_rotate <= 0.04f && time_rotate >0)
				{
					sprite_four.spriteName = "btn_lg";
				}
				else if(time_rotate <= 0.08f && time_rotate >0.04)
				{
					sprite_four.spriteName = "btn_lg1";
				}
				else if(time_rotate <= 0.12f && time_rotate >0.08f)
				{
					sprite_four.spriteName = "btn_lg2";
				}
				else if(time_rotate <= 0.16f && time_rotate >0.12f)
				{
					sprite_four.spriteName = "btn_lg1";
				}
				else if(time_rotate >0.16f)
				{
					sprite_four.spriteName = "btn_lg";
				}
				if(time_rotate > 0.25f)
				{
					time_rotate = 0f;
					sprite_four.spriteName = "btn_lg";
					isRotate = false;
				}
			}
		
			//按钮动画结束后第二个罗盘转动
			if(!isRotate && isClickOne)
			{
				time_speed += Time.deltaTime;
				time_end += Time.deltaTime;//轮盘持续转动时间
				Debug.Log(Time.deltaTime);
				// One reel cycle is 0.08 s over texture_two[1..4], and the frame that passes 0.08
				// only resets time_speed. The sound is requested on every frame inside the first
				// 0.02 s of a cycle.
				if(time_speed <= 0.02f && time_speed >0)
				{
					tex_two.mainTexture = texture_two[1];
					NGUITools.PlaySound (Resources.Load ("Audio/Sound/runLHJ") as AudioClip);
				}
				else if(time_speed <= 0.04f && time_speed >0.02f)
				{
					tex_two.mainTexture = texture_two[2];
				}
				else if(time_speed <= 0.06f && time_speed >0.04f)
				{
					tex_two.mainTexture = texture_two[3];
				}
				else if(time_speed <= 0.08f && time_speed >0.06f)
				{
					tex_two.mainTexture = texture_two[4];
				}
				else if(time_speed >0.08)
				{
					time_speed = 0f;
				}	
			

				// time_end starts after the flash, so a spin lasts about 1.25 s; index 5 is the
				// rest frame, so texture_two needs six entries.
				if(time_end >= 1f)
				{
					isClickOne = false;
					time_end = 0f;
					tex_two.mainTexture = texture_two[5];
					GameData.SetInt("diamond", GameData.GetInt("diamond") + LuckNumOne);
					diamondOneLabel.text = (GameData.GetInt("diamond")).ToString();
					if(CountOne >= 1)
					{
						winDiamondOne.SetActive(true);
						windiamondone.text = LuckNumOne.ToString();
						winDiamondOneUp.SetActive(true);
						windiamondoneup.text = LuckNumOne.ToString();
						diamondlable.SetActive(true);
					}
				}
			}
			
		}
	}
	
	void OnClick()
	{
		// The other two reels are reset even when the click is refused below.
		tex_one.mainTexture = texture_one [0];
		tex_three.mainTexture = texture_three [0];
		if(!GoldButton.isClick&&!DiamonButtonTwo.isClickTwo&&!isClickOne&&GameData.GetInt("diamond")>=NeedDiamondOne){
			winGold.SetActive(false);
			winGoldUp.SetActive(false);
			Goldlable.SetActive(false);
			winDiamondOne.SetActive(false);
			winDiamondOneUp.SetActive(false);
			winDiamondTwo.SetActive(false);
			winDiamondTwoUp.SetActive(false);
			diamondlable.SetActive(false);

			NEnoughGold.SetActive(false);
			NEnoughDiamond.SetActive(false);

			//对应的材料减花费

			GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondOne);
			diamondOneLabel.text = (GameData.GetInt("diamond")).ToString();
			GameData.SetInt("CutDiamond",GameData.GetInt("CutDiamond")+NeedDiamondOne);

			//记录条件
			randomNum = Random.Range (0, 10000);
			if(randomNum < 10){
				LuckNumOne = 200;
			}
			if(randomNum < 60 && randomNum>=10){
				LuckNumOne = 18;
			}
			if(randomNum < 350 && randomNum>=60){
				LuckNumOne = 1;
			}
			if(randomNum < 1900 && randomNum>=350){
				LuckNumOne = 4;
			}
			if(randomNum < 4000 && randomNum>=1900){
				LuckNumOne = 6;
			}
			if(randomNum < 6750 && randomNum >=4000){	
				LuckNumOne = 2;
			}
			if(randomNum<10000 && randomNum>=6750){
				LuckNumOne = 3;
			}
			// Setting the flag here makes the shortfall check below fail, so a paid click never
			// also shows NEnoughDiamond.
			isClickOne = true;
			isRotate = true;
			CountOne++;
			GameData.SetInt ("DailySlotMachine", GameData.GetInt ("DailySlotMachine") + 1);
			GameData.SetInt ("SlotMachine", GameData.GetInt ("SlotMachine") + 1);
		}
		if(!GoldButton.isClick&&!DiamonButtonTwo.isClickTwo&&!isClickOne&&GameData.GetInt("diamond")<NeedDiamondOne){
			NEnoughDiamond.SetActive(true);
			NEnoughGold.SetActive(false);
			winGold.SetActive(false);
			winGoldUp.SetActive(false);
			Goldlable.SetActive(false);
			winDiamondOne.SetActive(false);
			winDiamondOneUp.SetActive(false);
			winDiamondTwo.SetActive(false);
			winDiamondTwoUp.SetActive(false);
			diamondlable.SetActive(false);
		}
		
	}
}
