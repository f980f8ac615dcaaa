/*
 * Offers one random unbought weapon at a discount with a countdown. Start gathers the candidate
 * indices, picks one and fills the price, icon, description and name labels. It then starts
 * UpPushTime once per second. Buying takes gold or diamonds from GameData and marks the weapon
 * bought. Too little money opens the shop panels instead. The static is_time pauses the countdown
 * while side panels are open. The Back, Buy and End confirmations each hide this object and show
 * GameOver.resultState.
 */
using UnityEngine;
using System.Collections.Generic;

public class Push : MonoBehaviour {	//系统推送武器脚本

	public GameObject panel;
	public GameObject Back;//返回面板
	public GameObject Buy;//购买面板
	public GameObject End;//结束面板
	public GameObject BackButton;//返回按钮
	public GameObject BuyButton;//购买按钮
	public GameObject[] backbutton;
	public GameObject[] buybutton;
	public GameObject[] endbutton;
	public UITexture texture;
	public UILabel lable;
	public GameObject win;
	public GameObject lose;
	public GameObject[] shop;
	private Transform shine;
	private int weapon;//武器描述索引
	private List<byte> weaponnum=new List<byte>();//放入除六个武器外，还未购买的武器描述索引！
	private int money;//武器价格
	private float money_type;//武器价格类型
	/// <summary>
	/// Static: while true the countdown holds; Return and IntoShop set it, ReturnNo and Awake clear
	/// it.
	/// </summary>
	public static bool is_time = false;
	private float pushtime = 55;//买武器倒计时秒数
	private float discount = 0.7f;//购买折扣
	private string[] weaponname=new string[]{"转轮炮","高速转轮炮","霰弹炮","榴弹炮","电磁炮","机枪炮","机枪炮·疾风","吉庆龙马炮","加农炮","霰弹炮·狂斧","电磁炮·雷电","加农炮·烈焰","黄金破甲炮"};
	void Awake() {
		UIEventListener.Get(BuyButton).onClick = BuyWeapon;
		UIEventListener.Get(BackButton).onClick = Return;
		UIEventListener.Get(backbutton[0]).onClick = ReturnYes;
		UIEventListener.Get(backbutton[1]).onClick = ReturnNo;
		UIEventListener.Get(buybutton[0]).onClick = BuyGo;
		UIEventListener.Get(endbutton[0]).onClick = EndBack;
		is_time = false;
	}

	void Start () {
		shine = transform.FindChild ("guang");
		// Keeps indices 0–15 whose DescribeNum is not 0, 3 or 7 and whose GameData flag under
		// ButtonName is still 0, meaning not yet bought.
		for(int i=0;i<16;i++)
		{
			if(LookAndBug.DescribeNum[i]!=0&&LookAndBug.DescribeNum[i]!=3&&LookAndBug.DescribeNum[i]!=7&&GameData.GetInt(LookAndBug.ButtonName[i])==0)//除了要买东西的六个武器索引外，还未购买的武器进入！
			{
				weaponnum.Add((byte)i);
			}
		}
		// weapon indexes ButtonName and weapondata, while DescribeNum[weapon] picks the texture,
		// description and name.
		weapon = weaponnum[UnityEngine.Random.Range(0,weaponnum.Count)];
		money = ReaderResourcesData.weapondata[weapon].Price;
		money_type = ReaderResourcesData.weapondata[weapon].PriceType;
		texture.mainTexture = Resources.Load("Prefabs_Ui/WeaponTexture/"+Loading.textureName[LookAndBug.DescribeNum[weapon]]) as Texture;
		
		//weapon = 的部分武器武器索引描述不能对应武器描述索引，所以是LookAndBug.DescribeNum[weapon]
		
		InvokeRepeating("UpPushTime",0.5f,1);
		// The sale price is money times 0.7, truncated to int; MoneyT shows the full price.
		transform.FindChild("Money").GetComponent<UILabel>().text = "￥"+((int)(money*discount)).ToString();
		transform.FindChild("MoneyT").GetComponent<UILabel>().text = "￥"+ money.ToString();
		// Weapon descriptions start at offset 18 in skillIntroduce.
		string str = ReaderSkillData.skill_date.skillIntroduce[18+LookAndBug.DescribeNum[weapon]];
		str = toMultiLine(str,12);
		transform.FindChild("WeaponDescribe").GetComponent<UILabel>().text = str;
		transform.FindChild("WeaponName").GetComponent<UILabel>().text= weaponname[LookAndBug.DescribeNum[weapon]];
		// A price type of 1 means diamonds, so both coin icons switch to the diamond sprite.
		if(money_type == 1)
		{
			transform.FindChild("jinbi_1").GetComponent<UISprite>().spriteName = "zuanshi_1";
			transform.FindChild("jinbi_2").GetComponent<UISprite>().spriteName = "zuanshi_1";
		}
	}
	/// <summary>
	/// 实现自动换多行字符串 
	/// </summary>
	/// <returns>返回结果字符串</returns>
	/// <param name="str">需要换行的字符串</param>
	/// <param name="len">换行的字符数</param>
	public string toMultiLine(string str, int len){        
		// Characters below 255 count as width 1, others as 2. When the count reaches len, two
		// newlines are appended and the count resets. With len 12, six Chinese characters fill a
		// line. An empty string returns null.
		string strResult = null;    
		int intActualLen=0;    
		for(int i=0;i<str.Length;i++)    
		{        
			intActualLen += str[i]<255 ? 1 : 2;     
			strResult+=str[i];       
			if(intActualLen >= len)        
			{            
				intActualLen = 0;            
				strResult+="\n\n";        
			}    
		}    
		return strResult;        
	}
	/// <summary>
	/// Both currencies charge the same truncated discounted price. On success the countdown stops
	/// and the Buy panel shows.
	/// </summary>
	void BuyWeapon(GameObject ob)
	{if(money_type==0){
			if(GameData.GetInt("gold")>=(int)(money*discount)){
			GameData.SetInt("gold",GameData.GetInt("gold")-(int)(money*discount));
			GameData.SetInt(LookAndBug.ButtonName[weapon],1);//买武器成功后，将武器按钮设置为1(已购买)
			panel.SetActive(true);
			Buy.SetActive(true);
			CancelInvoke("UpPushTime");
			}
			else{
				IntoShop();
			}
		}
		if(money_type==1){
			if(GameData.GetInt("diamond")>=(int)(money*discount)){
			GameData.SetInt("diamond",GameData.GetInt("diamond")-(int)(money*discount));
			GameData.SetInt(LookAndBug.ButtonName[weapon],1);//买武器成功后，将武器按钮设置为1(已购买)
			panel.SetActive(true);
			Buy.SetActive(true);
			CancelInvoke("UpPushTime");
			}
			else{
				IntoShop();
			}
		}
	}
	
	private void IntoShop()
	{
			shop[0].SetActive(true);
			shop[1].SetActive(true);
			is_time=true;
	}
	
	void Return(GameObject ob)
	{
		panel.SetActive(true);
		Back.SetActive(true);
		is_time=true;
	}
	
	void ReturnYes(GameObject ob)
	{
		// Turns off the clicked button's collider so it takes no further clicks.
		ob.collider.enabled = false;
		Back.SetActive(false);
		panel.SetActive(false);
		GameOver.resultState.SetActive(true);
		gameObject.SetActive(false);
	}
	void ReturnNo(GameObject ob)
	{
		panel.SetActive(false);
		Back.SetActive(false);
		is_time=false;
	}
	void BuyGo(GameObject ob)
	{
		ob.collider.enabled = false;
		Buy.SetActive(false);
		panel.SetActive(false);
		GameOver.resultState.SetActive(true);
		gameObject.SetActive(false);
	}
	void EndBack(GameObject ob)
	{
		ob.collider.enabled = false;
		End.SetActive(false);
		panel.SetActive(false);
		GameOver.resultState.SetActive(true);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// First runs 0.5 s after Start, then every second. It holds while is_time is true. Unpaused,
	/// the label goes 54 down to 0, and the call after that (about 55.5 s) shows the End panel and
	/// stops repeating.
	/// </summary>
	void UpPushTime()
	{
		if(pushtime>0){
			if(!is_time){
				pushtime--;
			lable.text = pushtime.ToString("F0");
			}
		}else{
			panel.SetActive(true);
			End.SetActive(true);
			CancelInvoke("UpPushTime");
		}
	
	}
	void Update () {
		// Spins the glow child at 30 degrees per second about the z axis.
		shine.Rotate(Vector3.forward*Time.deltaTime*30);
	}
}
