/*
 * Loads two lists of tip strings from one XML text asset in Awake, then shows a chosen tip on a
 * shared label and animates it from Update until it hides after two seconds. Start points the
 * static hint field at this component so other scripts can call the Open methods on it. Each Open
 * method checks the index against the list's size, resets the timer, shows the label and sets its
 * text. The fire variant also reads SystemTips but skips the scale animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class Hint : MonoBehaviour {

	public GameObject HintLable;//tips文本框实例
	public static Hint hint = new Hint();//tips单列用
	private float scalenum;
	private bool is_Hint;//提示框出来标识
	private bool is_Fire;//发射火熊标识
	public List<string> SystemTips{get;set;}//普通提示
	public List<string> WeaponTips{get;set;}//武器提示

	void Awake() {
		SystemTips = new List<string>();
		WeaponTips = new List<string>();
		TextAsset tips = Resources.Load("XmlData/Weapon/SystemTips")as TextAsset;
		ReadTipsData(tips.text,"XmlInfo/System",SystemTips);//读取xml数据放到list集合
		ReadTipsData(tips.text,"XmlInfo/WeaponUnLuck",WeaponTips);//读取xml数据放到list集合
	}
	
	// Use this for initialization
	void Start () {
		// From here on Hint.hint refers to this scene component rather than the object created by
		// the field initializer.
		Hint.hint = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(is_Hint)
		{
			HintScale();
		}
	}
	
	/// <summary>
	/// 实现缩放放大
	/// </summary>
	public void OpenSystemHint(int n)
	{
		if(n<SystemTips.Count)
		{
		is_Hint = true;
		is_Fire = false;
		scalenum = 0;
		HintLable.SetActive(true);
		HintLable.GetComponent<UILabel>().text = SystemTips[n];
		}
	}
	
	public void OpenFireHint(int n)
	{
		if(n<SystemTips.Count)
		{
		is_Hint = true;
		// With is_Fire set, HintScale leaves the label at its current scale while the two-second
		// timer still runs.
		is_Fire = true;
		scalenum = 0;
		HintLable.SetActive(true);
		HintLable.GetComponent<UILabel>().text = SystemTips[n];
		}
	}
	
	public void OpenWeaponHint(int n)
	{
		if(n<WeaponTips.Count)
		{
		is_Hint = true;
		scalenum = 0;
		HintLable.SetActive(true);
		HintLable.GetComponent<UILabel>().text = WeaponTips[n];
		}
	}
	/// <summary>
	/// scalenum adds frame time; Vector3.Lerp clamps t at 1, so the scale grows from 10 to 32 over
	/// the first second (21 at 0.5 s), then holds until 2 s, when both flags clear and the label
	/// hides.
	/// </summary>
	private void HintScale()
	{
		scalenum+=Time.deltaTime;
		if(!is_Fire)
		{
		HintLable.transform.localScale = Vector3.Lerp(new Vector3(10f,10f,1f),new Vector3(32f,32f,1f),scalenum);
		}
		if(scalenum >= 2f){
			is_Hint = false;
			is_Fire = false;
			HintLable.SetActive(false);
		}
	}
	private IEnumerator DisableHintLable(GameObject ob)
	{
		yield return new WaitForSeconds(2);
		is_Hint = false;
		ob.SetActive(false);
	}
	/// <summary>
	/// Each child's inner XML is appended in document order, so tip index n is the n-th child of
	/// the selected node.
	/// </summary>
	private void ReadTipsData(string text,string str_node,List<string> data)
	{
		XmlDocument xml = new XmlDocument(); 
		xml.LoadXml(text);
		XmlNode rootNode = xml.SelectSingleNode(str_node);// XML节点数
		XmlNodeList childNodes = rootNode.ChildNodes;//xml父节点下所有子节点
		foreach(XmlNode xn in childNodes)
		{
			data.Add(xn.InnerXml);
		}
	}
}
