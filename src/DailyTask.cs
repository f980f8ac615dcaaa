/*
 * Picks and stores five daily tasks from the XML resource XmlData/Daily/DailyTask. In Awake,
 * ResetTask compares today's day of year with the TaskData key. On a new day ReaderAllTask draws a
 * random entry for each task group and saves its id, goal, award and current progress. On the same
 * day ReaderDescribe only reloads the description text for the saved ids. The static arrays hold
 * the GameData key names and descriptions that DailyTaskShow reads by task index 0..4.
 */
using UnityEngine;
using System.Xml;
using System;
public class DailyTask : MonoBehaviour
{
	/// <summary>
	/// Key names per task slot; slot i belongs to the i-th child of XmlInfo.
	/// </summary>
	public static string[] IdArray = {"id_1","id_2","id_3","id_4","id_5"};
	/// <summary>
	/// Filled from the XML at run time; as static fields these stay set across scene loads in one
	/// session.
	/// </summary>
	public static string[] DescribeArray = {"","","","",""};
	public static string[] GoalArray = {"Goal_1","Goal_2","Goal_3","Goal_4","Goal_5"};
	public static string[] RealArray = {"Real_1","Real_2","Real_3","Real_4","Real_5"};	
	public static string[] AwardArray = {"Award_1","Award_2","Award_3","Award_4","Award_5"};
	public GameObject dailyTask;
	void Awake ()
	{
		ResetTask();
	}
	// Use this for initialization
	void Start ()
	{	
	}	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void ReaderAllTask(){	
		TextAsset text = Resources.Load("XmlData/Daily/DailyTask") as TextAsset;
		XmlDocument xmldoc= new XmlDocument();
		xmldoc.LoadXml(text.text);
		//查找XmlInfo节点下的所有节点
		XmlNodeList xmlNodesList=xmldoc.SelectSingleNode("XmlInfo").ChildNodes;
		// 1-based position of the current group, so the slot index is TaskNum-1.
		int TaskNum=1;
		int randNum=0;
		//遍历集合xmlNodesList
		foreach(XmlElement xe in xmlNodesList){
			
			// Integer Random.Range excludes its upper bound, so group 1 draws ids 1-4, group 2 ids
			// 1-6, groups 3 and 4 ids 1-5 and group 5 ids 1-2.
			if(TaskNum==1){
				randNum=UnityEngine.Random.Range(1,5);
				
			}else if(TaskNum==3||TaskNum==4){
				randNum=UnityEngine.Random.Range(1,6);
				
			}else if(TaskNum==5){
				randNum=UnityEngine.Random.Range(1,3);
				
			}else if(TaskNum==2){
				randNum=UnityEngine.Random.Range(1,7);			
			}
			//一个节点下的的一级子节点
			XmlNodeList childNodeList=xe.ChildNodes;
			//遍历childNodeList
			foreach(XmlElement childNode in childNodeList){
				// Ids are compared as strings; if no child carries the drawn id, that slot keeps
				// its earlier values.
				if(childNode.GetAttribute("id")==randNum.ToString()){
					//取得指定节点的值
					DescribeArray[TaskNum-1]=childNode.GetAttribute("describe");
					GameData.SetInt(IdArray[TaskNum-1],randNum);
					GameData.SetInt(GoalArray[TaskNum-1],int.Parse(childNode.GetAttribute("number")));				
					GameData.SetInt(AwardArray[TaskNum-1],int.Parse(childNode.GetAttribute("award")));
					// Progress starts from the counter the task tracks: group 2 ids 1-3 read
					// Clearance and the others read PerfectClearance.
					if(TaskNum==2){
						if(randNum>=1 && randNum<=3){
							GameData.SetInt(RealArray[TaskNum-1],GameData.GetInt("Clearance"));
						}else{
							GameData.SetInt(RealArray[TaskNum-1],GameData.GetInt("PerfectClearance"));
						}					
					}				
					if(TaskNum==3){						
						GameData.SetInt(RealArray[TaskNum-1],GameData.GetInt("KillEnemy"));
					}					
					if(TaskNum==4){
						if(randNum>=1 && randNum<=5){
							// Group 4 reads the counter whose key TaskData.Instance().DialyKill
							// holds at the drawn id.
							GameData.SetInt(RealArray[TaskNum-1],GameData.GetInt(TaskData.Instance().DialyKill[randNum]));
						}else{
							GameData.SetInt(RealArray[TaskNum-1],0);
						}
					}
					if(TaskNum==5){
						// Group 5 seeds progress from DailyBoss for ids 1 and 2.
						if(randNum==1 ||randNum==2){
							GameData.SetInt(RealArray[TaskNum-1],GameData.GetInt("DailyBoss"));
						}
					}
				}
			}
			TaskNum++;
		}
	}	
	/// <summary>
	/// Walks the XML like ReaderAllTask but matches each group's children against the id saved in
	/// IdArray, so the descriptions agree with the tasks drawn earlier that day.
	/// </summary>
	void ReaderDescribe(){
		TextAsset text = Resources.Load("XmlData/Daily/DailyTask") as TextAsset;
		XmlDocument xmldoc= new XmlDocument();
		xmldoc.LoadXml(text.text);
		//查找XmlInfo节点下的所有节点
		XmlNodeList xmlNodesList=xmldoc.SelectSingleNode("XmlInfo").ChildNodes;		
		int index=0;
		//遍历集合xmlNodesList
		foreach(XmlElement xe in xmlNodesList){
			//一个节点下的的一级子节点
			XmlNodeList childNodeList=xe.ChildNodes;
			//遍历childNodeList
			foreach(XmlElement childNode in childNodeList){
				string id=childNode.GetAttribute("id");
				int savedId=GameData.GetInt(IdArray[index]);
				if(id==savedId.ToString()){
					//取得指定节点的值
					DescribeArray[index]=childNode.GetAttribute("describe");
					Debug.Log(DescribeArray[index]);
				}
			}
			index++;
		}
	}
	void ResetTask(){
		// A new draw happens whenever the stored day differs from today's day of year; the stored
		// day is updated after the draw.
		if(GameData.GetInt("TaskData")!=DateTime.Now.DayOfYear){
			ReaderAllTask();
			GameData.SetInt("TaskData",DateTime.Now.DayOfYear);//设置存储足迹
		}else{
			ReaderDescribe();
		}
	}
}
