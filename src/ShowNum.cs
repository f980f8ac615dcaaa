/*
 * Keeps the gold and diamond labels in step with saved data by polling. Start fills both labels
 * and schedules upeconomy every 0.5 s after a 2 s delay. Each poll rewrites a label only when its
 * value has changed, and a drop in diamonds is also added to the saved "CutDiamond" total.
 */
using UnityEngine;

public class ShowNum : MonoBehaviour {
	
	public UILabel Gold;
	public UILabel Diamond;
	
	private int next_gold;
	private int next_diamond;
	private int now_diamond;
	
	private string[] Num = { "numb_zsjb10", "numb_zsjb1", "numb_zsjb2", "numb_zsjb3", "numb_zsjb4", "numb_zsjb5", "numb_zsjb6", "numb_zsjb7", "numb_zsjb8", "numb_zsjb9" };
	
	private static ShowNum instance = null;
	public static ShowNum Instance{
		get{
			
			return instance;
		}
		
	}
	
	void Awake(){
		
		// A second copy destroys its own object, so Instance stays on the first.
		if( instance != null  && instance != this ){ 
			
			Destroy( gameObject );	
			
		}else{ 
			
			instance = this; 
		} 	
		
	}
	
	void Start () {
		
		next_gold =  GameData.GetInt("gold");
		next_diamond =  GameData.GetInt("diamond");
		
		this.Gold.text = GameData.GetInt("gold").ToString();
		Diamond.text = GameData.GetInt("diamond").ToString();
		
		now_diamond = next_diamond;

		InvokeRepeating( "upeconomy", 2f, 0.5f );

	}
	
	void Update () {
		
		
	}
	
	private void upeconomy(){

		now_diamond = GameData.GetInt("diamond");

		//资源发生变化
		if ( next_gold != GameData.GetInt("gold") )
		{  
			// 刷值
			next_gold = GameData.GetInt("gold");
			this.Gold.text = next_gold.ToString();
		}
		
		//资源发生变化
		if ( next_diamond != now_diamond )
		{
			
			// For example, a last shown value of 50 and a current 30 adds 20 to "CutDiamond";
			// gains add nothing.
			if( now_diamond < next_diamond ){

				GameData.SetInt( "CutDiamond", GameData.GetInt( "CutDiamond" ) + ( next_diamond - now_diamond ) );
			}
			
			// 刷值
			next_diamond = now_diamond;
			Diamond.text = next_diamond.ToString();
		}
	}

	
	public void ShowGold( int num ){
		
	}
	
	public void ShowDiamond( int num ){
		
	}
	
}
