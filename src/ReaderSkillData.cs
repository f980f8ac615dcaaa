/*
 * Reads two string lists when the static instance is created: the inner text of each child under
 * skillIntroduce and under gameTips, in document order, so an index follows node position.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 技能介绍与游戏提示，读自 XmlData/Skill/SkillData。
/// skillIntroduce: 18 + LookAndBug.DescribeNum 为武器介绍，49..69 为加载界面的敌人提示；
/// gameTips: 与 ProduceEnemy.zombieName 一一对应。
/// </summary>
public class ReaderSkillData
{
	public static ReaderSkillData skill_date = new ReaderSkillData();

	public string[] skillIntroduce;
	public string[] gameTips;

	public ReaderSkillData()
	{
		TextAsset text = Resources.Load("XmlData/Skill/SkillData") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(text.text);
		XmlNode root = xmldoc.SelectSingleNode("XmlInfo");
		skillIntroduce = ReadTexts(root.SelectSingleNode("skillIntroduce"));
		gameTips = ReadTexts(root.SelectSingleNode("gameTips"));
	}

	/// <summary>
	/// An empty node gives an empty array; a missing node is null and throws on ChildNodes.
	/// </summary>
	string[] ReadTexts(XmlNode node)
	{
		string[] texts = new string[node.ChildNodes.Count];
		for (int i = 0; i < texts.Length; i++) {
			texts[i] = node.ChildNodes[i].InnerText;
		}
		return texts;
	}
}
