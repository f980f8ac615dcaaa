/*
 * Follows the same flow as the 4-diamond button, but costs 10 diamonds, spins the right reel
 * (tex_three) and pays from its own prize table. OnClick deducts the cost, adds it to CutDiamond,
 * stores the draw in the static LucyNumTwo and raises isClickTwo. Update then flashes sprite_four
 * and cycles texture_three. After one second of reel time, it adds LucyNumTwo to the diamond
 * balance and shows the second pair of win panels. GoldButton and DiamonButtonOne both read
 * isClickTwo before starting.
 */
using UnityEngine;

public class DiamonButtonTwo : MonoBehaviour {
	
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

	private int NeedDiamondTwo;
	private int CountTwo;
	private float time_speed;
	private float time_end;
	private float time_rotate;
	private int randomNum;
	/// <summary>
	/// A static bool defaults to false, and Start does not reset it, whereas GoldButton's Start
	/// does clear its own flag.
	/// </summary>
	public static bool isClickTwo;
	public bool isRotate;
	/// <summary>
	/// Holds the last draw; it is written in OnClick and credited in Update when the reel stops.
	/// </summary>
	public static int LucyNumTwo =0;
	public UILabel diamondTwoLabel;
	public UILabel windiamondtwo;
	public UILabel windiamondtwoup;
	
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
		NeedDiamondTwo = 10;
		diamondTwoLabel.text = (GameData.GetInt("diamond")).ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isClickTwo)
		{
			if(isRotate)
			{
				time_rotate += Time.deltaTime;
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
				// After 0.25 s the flash ends, and the reel phase starts in this same frame.
				if(time_rotate > 0.25f)
				{
					time_rotate = 0f;
					sprite_four.spriteName = "btn_lg";
					isRotate = false;
				}
			}

			if(isClickTwo && !isRotate)
			{
				time_speed += Time.deltaTime;
				time_end += Time.deltaTime;		
				// The reel frame changes every 0.02 s through texture_three[1], [2], [3] and [4];
				// for example, time_speed 0.05 shows [3]. Above 0.08 the timer wraps to 0 with no
				// change in that frame.
				if(time_speed <= 0.02f && time_speed >0)
				{
					tex_three.mainTexture = texture_three[1];
					NGUITools.PlaySound (Resources.Load ("Audio/Sound/runLHJ") as AudioClip);
				}
				else if(time_speed <= 0.04f && time_speed >0.02f)
				{
					tex_three.mainTexture = texture_three[2];
				}
				else if(time_speed <= 0.06f && time_speed >0.04f)
				{
					tex_three.mainTexture = texture_three[3];
				}
				else if(time_speed <= 0.08f && time_speed >0.06f)
				{
					tex_three.mainTexture = texture_three[4];
				}
				else if(time_speed >0.08)
				{
					time_speed = 0f;
				}	
				
				// Settles once: clearing isClickTwo ends Update's work and frees the other
				// buttons. texture_three[5] is the rest frame, so the array needs six entries.
				if(time_end >= 1f)
				{
					isClickTwo = false;
					time_end = 0f;
					tex_three.mainTexture = texture_three[5];
					GameData.SetInt("diamond", GameData.GetInt("diamond") + LucyNumTwo);
					diamondTwoLabel.text = (GameData.GetInt("diamond")).ToString();
					if(CountTwo >= 1)
					{
						winDiamondTwo.SetActive(true);
						windiamondtwo.text = LucyNumTwo.ToString();
						winDiamondTwoUp.SetActive(true);
						windiamondtwoup.text = LucyNumTwo.ToString();
						diamondlable.SetActive(true);
					}
				}
			}
		}
	}
	
	void OnClick(){
		tex_one.mainTexture = texture_one [0];
		tex_two.mainTexture = texture_two [0];
		// Refused while any machine spins or the balance is under 10; for example, a balance of 9
		// diamonds falls to the NEnoughDiamond branch below.
		if(!GoldButton.isClick&&!DiamonButtonOne.isClickOne&&!isClickTwo&&GameData.GetInt("diamond")>=NeedDiamondTwo){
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

			//对应的材料按花费减价
			GameData.SetInt("diamond", GameData.GetInt("diamond") - NeedDiamondTwo);
			diamondTwoLabel.text = (GameData.GetInt("diamond")).ToString();
			GameData.SetInt("CutDiamond",GameData.GetInt("CutDiamond") + NeedDiamondTwo);

			//记录条件
			randomNum = Random.Range (0, 10000);
			if(randomNum < 5){
				LucyNumTwo = 999;
			}
			if(randomNum < 1050 && randomNum>=5){
				LucyNumTwo = 2;
			}
			if(randomNum < 2600 && randomNum>=1050){
				LucyNumTwo = 10;
			}
			if(randomNum < 4500 && randomNum>=2600){
				LucyNumTwo = 16;
			}
			if(randomNum < 7000 && randomNum >=4500){	
				LucyNumTwo = 5;
			}
			if(randomNum<10000 && randomNum>=7000){
				LucyNumTwo = 8;
			}
			isClickTwo = true;
			isRotate = true;
			CountTwo++;
			GameData.SetInt ("DailySlotMachine", GameData.GetInt ("DailySlotMachine") + 1);
			GameData.SetInt ("SlotMachine", GameData.GetInt ("SlotMachine") + 1);
		}
		// Runs only if the first branch did not, because that branch sets isClickTwo.
		if(!GoldButton.isClick&&!DiamonButtonOne.isClickOne&&!isClickTwo&&GameData.GetInt("diamond")<NeedDiamondTwo){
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
