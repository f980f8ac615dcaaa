using UnityEngine;

public class LevelNumChange : MonoBehaviour 
{
	public UILabel levelname;
	//"death_area2", "road_area2", "killing_area2", "harbor_area2", "airplane_area2", "encampment_area2"
	//                   "死亡社区","地狱公路","杀戮地带","毒害码头","空难现场","诡秘兵营"
	private string[] LevelName = new string[]{"死亡社区", "地狱公路", "杀戮地带", "毒害码头", "空难现场", "诡秘兵营"};
	// Use this for initialization
	void Start ()
	{
		//普通关
		if (Application.loadedLevelName.Contains("boss"))
		{
			levelname.text = " BOSS-" + GameData.GetInt("BigLevel");
		}
		else if(Application.loadedLevelName.Equals("scenes_lucky"))
        {
			levelname.text = "幸运关卡";
        }
		else
		{
			// BigLevel is 1-based; a value outside 1 to 6 is out of range for the table.
			levelname.text = LevelName[GameData.GetInt("BigLevel") - 1] + "-" + GameData.GetInt("SmallLevel");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
