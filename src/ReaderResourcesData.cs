/*
 * Loads the weapon table once, through the static field initializer, when the class is first used.
 * Each child of the XmlInfo root becomes one WeaponData in document order, so a weapon's index is
 * its node position.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 武器数据表，读自 XmlData/Weapon/WeaponData：每个 Weapon 节点一件武器，id 即其位置 (0..15)。
/// WeaponType 按 weaponVariety：0 点射，1 连射，2 霰弹，3 火箭，4 瞬射。
/// </summary>
public class ReaderResourcesData
{
	public class WeaponData
	{
		public string Name;
		public int Price;
		public int PriceType;		//0 金币，1 钻石
		public int ATK;
		public float FireTime;
		public float SkillESk;		//眩晕
		public float SkillCrit;		//暴击
		public float SkillPrerce;	//穿透
		public int BulletNum;
		public int FireMoney;		//每轮射击消耗的金币
		public float Speed;
		public int WeaponType;
	}

	/// <summary>
	/// If the resource or any attribute is missing, the exception is raised during type
	/// initialization and comes back as a TypeInitializationException on every later access to the
	/// class.
	/// </summary>
	public static WeaponData[] weapondata = ReadWeaponData();

	static WeaponData[] ReadWeaponData()
	{
		TextAsset text = Resources.Load("XmlData/Weapon/WeaponData") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(text.text);
		XmlNodeList nodes = xmldoc.SelectSingleNode("XmlInfo").ChildNodes;
		WeaponData[] data = new WeaponData[nodes.Count];
		// Every node must carry all twelve attributes; the int fields use int.Parse, so text such
		// as "1.5" there throws.
		for (int i = 0; i < data.Length; i++) {
			XmlAttributeCollection a = nodes[i].Attributes;
			data[i] = new WeaponData();
			data[i].Name = a["Name"].Value;
			data[i].Price = int.Parse(a["Price"].Value);
			data[i].PriceType = int.Parse(a["PriceType"].Value);
			data[i].ATK = int.Parse(a["ATK"].Value);
			data[i].FireTime = float.Parse(a["FireTime"].Value);
			data[i].SkillESk = float.Parse(a["SkillESk"].Value);
			data[i].SkillCrit = float.Parse(a["SkillCrit"].Value);
			data[i].SkillPrerce = float.Parse(a["SkillPrerce"].Value);
			data[i].BulletNum = int.Parse(a["BulletNum"].Value);
			data[i].FireMoney = int.Parse(a["FireMoney"].Value);
			data[i].Speed = float.Parse(a["Speed"].Value);
			data[i].WeaponType = int.Parse(a["WeaponType"].Value);
		}
		return data;
	}
}
