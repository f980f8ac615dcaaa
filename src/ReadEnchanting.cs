/*
 * Builds EnchantingSkill values from an XML resource that is parsed on the first request and kept
 * as a static root node. Each getter takes the child at index level under its style's node and
 * parses that child's four attributes.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 附魔数据，读自 XmlData/Weapon/Enchanting：GasBomb、Flame、BloodThirsty 各有一组 Level 节点，
/// 参数是附魔等级 - 1。
/// </summary>
public class ReadEnchanting
{
	static XmlNode root;

	public static EnchantingSkill GetGasBomb(int level)
	{
		return GetSkill("GasBomb", level);
	}

	public static EnchantingSkill GetFlame(int level)
	{
		return GetSkill("Flame", level);
	}

	public static EnchantingSkill GetBloodThirsty(int level)
	{
		return GetSkill("BloodThirsty", level);
	}

	static EnchantingSkill GetSkill(string style, int level)
	{
		if (root == null) {
			TextAsset text = Resources.Load("XmlData/Weapon/Enchanting") as TextAsset;
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(text.text);
			root = xmldoc.SelectSingleNode("XmlInfo");
		}
		// level is a zero-based child index; a level past the last child gives a null node, and
		// reading Attributes from it throws.
		XmlAttributeCollection a = root.SelectSingleNode(style).ChildNodes[level].Attributes;
		EnchantingSkill skill = new EnchantingSkill();
		skill.time = float.Parse(a["time"].Value);
		skill.damage = float.Parse(a["damage"].Value);
		skill.rate = float.Parse(a["rate"].Value);
		skill.interval = float.Parse(a["interval"].Value);
		return skill;
	}
}
