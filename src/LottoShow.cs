/*
 * Runs a diamond wager with up to six paid spins, counted in PourCount. CalMutiple reads the row
 * for the current spin number from XmlData/Daily/LottoData and picks a weighted entry that sets
 * the stake, the multiplier and the shown maximum, which is twice the stake. A click spends the
 * stake and fixes the payout as stake times multiplier. It then starts a one-second animation in
 * Update that flickers random digits with the buttons disabled. When the animation ends,
 * setLuckyDia adds the payout and shows it.
 */
using UnityEngine;
using System.Xml;
public class LottoShow : MonoBehaviour
{
	private const int MaxPourCount = 6;
	/// <summary>
	/// Length of the spin animation in seconds.
	/// </summary>
	private const float lucky=1.0f;
	private int pourCount;
	private int pourDiamondNum;
	private int getMaxDiamondNum;
	private int getDiamondNum;
	private float mutiple;
	public GameObject pourDiaOb;
	public GameObject pourCountOb;	
	public GameObject getMaxDiaOb;
	public GameObject[] getDiaOb;
	public BoxCollider[] btnArray;
	private bool bLuckyJoy;
	private float luckyTime;
	public UILabel gold;
	public UILabel diamond;
	public UISprite sprite;
	public Transform guang;
	void Awake ()
	{		
		luckyTime=lucky;
		pourDiamondNum=0;
		pourCount=MaxPourCount;
		mutiple=0;
		// Zero here, because the stake stays 0 until CalMutiple runs.
		getMaxDiamondNum=2*pourDiamondNum;
		getDiamondNum=0;
		bLuckyJoy=false;
	}
	void Start ()
	{
		if(!GameData.HasKey("PourCount")){
			GameData.SetInt("PourCount",MaxPourCount);
		}
		// Spins left; MaxPourCount-pourCount is the number already used and picks the XML row, 0
		// for the first spin.
		pourCount=GameData.GetInt("PourCount");//取出存储的抽奖次数
		for (int i=0; i<btnArray.Length; i++) {
			btnArray[i].enabled=true;
		}
		// With no spins left no row is read, so stake and maximum stay 0.
		if(pourCount>0){
			CalMutiple(MaxPourCount-pourCount);//倍率计算
		}
		gold.text=GameData.GetInt("gold").ToString();
		RefreshDisPlay();//刷新抽奖显示
	}	
	void Update(){
		guang.Rotate(new Vector3(0,0,100f*Time.deltaTime));
		if (bLuckyJoy) {
			for(int i=0;i<btnArray.Length;i++){
				btnArray[i].enabled=false;
			}
			for(int j=0;j<5;j++){
				// Integer Random.Range(0,9) gives 0..8 for the flicker.
				getDiaOb[j].GetComponent<UILabel>().text=UnityEngine.Random.Range(0,9).ToString();
			}
			// Counts down from lucky; at zero the real payout is shown once and the buttons are
			// enabled again.
			luckyTime-=Time.deltaTime;
			if (luckyTime<=0) {			
				setLuckyDia(getDiamondNum);//显示随机抽取钻石数量				
				bLuckyJoy=false;
	
				for(int i=0;i<btnArray.Length;i++){
					btnArray[i].enabled=true;
				}
				RefreshDisPlay();
			}
		}	
	}	
	void OnClick ()
	{
		// The guide is closed when the stake is still 0 and the current UI camera carries a
		// NewbieGuide.
		if (pourDiamondNum==0
		    &&UICamera.currentCamera.GetComponent<NewbieGuide>()!=null) {
			UICamera.currentCamera.GetComponent<NewbieGuide>().CloseDiamond();
		}
		// Needs enough diamonds, no spin already running and at least one spin left.
		if (GameData.GetInt("diamond") >= pourDiamondNum
			&& !bLuckyJoy
			&&GameData.GetInt("PourCount")>0) {
			bLuckyJoy = true;
			luckyTime=lucky;			
			GameData.SetInt("diamond",GameData.GetInt("diamond")-pourDiamondNum);
			GameData.SetInt("CutDiamond",GameData.GetInt("CutDiamond")+pourDiamondNum);//用于购买道具
			diamond.text=GameData.GetInt("diamond").ToString();
			// The payout is truncated: a stake of 5 with multiplier 1.5 gives 7.
			getDiamondNum=(int)(pourDiamondNum*mutiple);				
			pourCount--;//抽奖次数--			
			GameData.SetInt("PourCount",pourCount);//记录抽奖次数
			// Picks the stake for the next spin right away, so the label shows it once the
			// animation ends.
			if(pourCount>0){
				CalMutiple(MaxPourCount-pourCount);//倍率计算
			}	
		}
	}
	/// <summary>
	///倍率计算
	/// </summary>
	/// <param name="index">抽奖次数</param>
	void CalMutiple(int index){				
		// Picks the first entry whose cumulative prob exceeds randNum; with probs 30,70, rolls
		// 0..29 pick the first entry.
		int randNum=Random.Range(0,100);//[0,100）的随机数
		if(UICamera.currentCamera.GetComponent<NewbieGuide>()!=null){
			UICamera.currentCamera.GetComponent<NewbieGuide>().CloseDiamond();
		}
		Debug.Log("randNum:"+randNum);
		int probSum=0;

		//读取xml数据		
		TextAsset text = Resources.Load("XmlData/Daily/LottoData") as TextAsset;			
		XmlDocument xmlDoc= new XmlDocument();		
		xmlDoc.LoadXml(text.text);
		//取得根节点
		XmlNode root=xmlDoc.SelectSingleNode("XmlInfo");
		if(root!=null){
			//取得根节点的所有子节点
			XmlNodeList xnl=root.ChildNodes;
			// index picks this spin's row among XmlInfo's children; each child of that row is a
			// weighted entry with prob, num and name attributes.
			XmlNode draw=xnl[index];
			//取得所有子节点的属性
			foreach(XmlNode entry in draw.ChildNodes){
				probSum+=int.Parse(entry.Attributes.GetNamedItem("prob").Value);
				// If no running sum passes randNum, the earlier stake and multiplier are kept.
				if(randNum<probSum){
					pourDiamondNum=int.Parse(entry.Attributes.GetNamedItem("num").Value);//抽奖所需要的钻石数量
					getMaxDiamondNum=2*pourDiamondNum;
				    mutiple=float.Parse(entry.Attributes.GetNamedItem("name").Value);//倍率
					break;
				}
			}
		}	
	}
	void RefreshDisPlay(){
		pourDiaOb.GetComponent<UILabel>().text=pourDiamondNum.ToString();
		pourCountOb.GetComponent<UILabel>().text=GameData.GetInt("PourCount").ToString();
		getMaxDiaOb.GetComponent<UILabel>().text=getMaxDiamondNum.ToString();
		diamond.text=GameData.GetInt("diamond").ToString();
	}
	void setLuckyDia(int num){
		GameData.SetInt("diamond",GameData.GetInt("diamond")+num);//将获取的钻石重新赋值		
		for(int i=0;i<5;i++){
			// Digit i is (num mod 10^(5-i)) / 10^(4-i), leading digit first. Example: 340 shows
			// 0,0,3,4,0; values of 100000 or more lose their high digits.
			int digit=(num%(int)Mathf.Pow(10,5-i))/((int)Mathf.Pow(10,4-i));
			getDiaOb[i].GetComponent<UILabel>().text=digit.ToString();
		}
	}	
	void OnPress(bool isPressed){
		// Dims the sprite to 30% opacity while pressed.
		if(isPressed){
			sprite.alpha=0.3f;
		}else{
			sprite.alpha=1;
		}
	}
}
