/*
 * Runs the gold-priced spin of the same screen: it costs 800 gold, drives the left reel (tex_one)
 * and pays from a gold prize table. OnClick deducts the cost, draws the prize into the static
 * LucyNum and raises isClick. Update flashes the button, spins the reel for one second, then adds
 * LucyNum to gold and shows the gold win panels. LuckGold reads LucyNum every frame to draw the
 * amount as digit sprites.
 */
using UnityEngine;

public class GoldButton : MonoBehaviour {
	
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

	private float time_speed;
	private float time_end;
	private float time_rotate;
	private int randomNum;
	private int NeedGold;
	private int count;
	public static int LucyNum = 0;
	/// <summary>
	/// Read by both diamond buttons before they start a spin.
	/// </summary>
	public static bool isClick;
	public bool isRotate;
	public UILabel goldLabel;
	public UILabel wingoldLabel;
	public UILabel wingoldupLabel;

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
		// Clearing the static flag here means a spin interrupted before its stop does not leave
		// the other buttons blocked once this component starts again.
		isClick = false;
		isRotate = false;
		NeedGold = 800;
		goldLabel.text = (GameData.GetInt("gold")).ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isClick)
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
				if(time_rotate > 0.25f)
				{
					time_rotate = 0f;
					sprite_four.spriteName = "btn_lg";
					isRotate = false;
				}
			}

			if(isClick && !isRotate)
			{
				time_speed += Time.deltaTime;
				time_end += Time.deltaTime;		
				// Uses the same 0.08 s reel cycle over texture_one[1..4] as the diamond buttons.
				if(time_speed <= 0.02f && time_speed >0)
				{
					tex_one.mainTexture = texture_one[1];
					NGUITools.PlaySound (Resources.Load ("Audio/Sound/runLHJ") as AudioClip);
				}
				else if(time_speed <= 0.04f && time_speed >0.02f)
				{
					tex_one.mainTexture = texture_one[2];
				}
				else if(time_speed <= 0.06f && time_speed >0.04f)
				{
					tex_one.mainTexture = texture_one[3];
				}
				else if(time_speed <= 0.08f && time_speed >0.06f)
				{
					tex_one.mainTexture = texture_one[4];
				}
				else if(time_speed >0.08)
				{
					time_speed = 0f;
				}	

				// Because crediting happens at the stop, goldLabel shows the post-cost balance
				// during the spin. For example, 1000 gold shows 200 until a 740 win brings it to
				// 940.
				if(time_end >= 1f)
				{
					time_end = 0f;
					isClick = false;
					tex_one.mainTexture = texture_one[5];
					GameData.SetInt("gold", GameData.GetInt("gold") + LucyNum);
					goldLabel.text = (GameData.GetInt("gold")).ToString();
					if(count >= 1)
					{
						winGold.SetActive(true);
						wingoldLabel.text = LucyNum.ToString();
						winGoldUp.SetActive(true);
						wingoldupLabel.text = LucyNum.ToString();
						Goldlable.SetActive(true);
					}
				}
			}
		}
		
	}
	
	void OnClick()
	{
		tex_two.mainTexture = texture_two [0];
		tex_three.mainTexture = texture_three [0];
		// Refused while a diamond spin or this one runs, or when the balance is under 800 gold.
		if(!DiamonButtonOne.isClickOne&&!DiamonButtonTwo.isClickTwo&&!isClick&&GameData.GetInt("gold")>=NeedGold)
		{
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

			//对应的材料按花费减钱
			GameData.SetInt("gold", GameData.GetInt("gold") - NeedGold);
			goldLabel.text = (GameData.GetInt("gold")).ToString();


			//记录条件
			randomNum = Random.Range (0, 10000);
			if(randomNum < 25){
				LucyNum = 9999;
			}
			if(randomNum < 125 && randomNum>=25){
				LucyNum = 3800;
			}
			if(randomNum < 625 && randomNum>=125){
				LucyNum = 1800;
			}
			if(randomNum < 1825 && randomNum>=625){
				LucyNum = 900;
			}
			if(randomNum < 3650 && randomNum >=1825){	
				LucyNum = 460;
			}
			if(randomNum < 6000 && randomNum>=3650){
				LucyNum = 740;
			}
			if(randomNum<10000 && randomNum>=6000){
				LucyNum = 680;
			}
			// The count and busy flags are set after the draw, and the busy flag makes the
			// shortfall branch below skip for this click.
			count++;
			isClick = true;
			isRotate = true;
			GameData.SetInt ("DailySlotMachine", GameData.GetInt ("DailySlotMachine") + 1);
			GameData.SetInt ("SlotMachine", GameData.GetInt ("SlotMachine") + 1);
		}
		if(!DiamonButtonOne.isClickOne&&!DiamonButtonTwo.isClickTwo&&!isClick&&GameData.GetInt("gold")<NeedGold){
			NEnoughGold.SetActive(true);
			NEnoughDiamond.SetActive(false);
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
