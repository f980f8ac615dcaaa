using UnityEngine;

public class EnchantingControl : MonoBehaviour {

	enchantingStyle style;
	EnchantingSkill enchanting;

	// Use this for initialization
	void Start () {
		switch(style)
		{
		case enchantingStyle.GasBomb:
			enchanting = ReadEnchanting.GetGasBomb(GameData.GetInt(style.ToString())-1);
			break;
		case enchantingStyle.Flame:
			enchanting = ReadEnchanting.GetFlame(GameData.GetInt(style.ToString())-1);
			break;
		case enchantingStyle.BloodThirsty:
			enchanting = ReadEnchanting.GetBloodThirsty(GameData.GetInt(style.ToString())-1);
			Debug.Log(enchanting.damage);
			break;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void RandomEnchanting(GameObject ob)
	{
		float rate = Random.Range(0.0f,1.0f);
		if(rate < enchanting.rate)
			AddEnchanting(ob,style);
	}
	public void TriggerEnchanting(BaseEnemy ob)
	{
		AddEnchantingBuff(ob,style);
		Destroy(this);
	}
	public static EnchantingControl AddEnchanting(GameObject ob,enchantingStyle type)
	{
		EnchantingControl enchant = ob.GetComponent<EnchantingControl>();
		switch(type)
		{
		case enchantingStyle.NONE:
			break;
		case enchantingStyle.GasBomb:
		case enchantingStyle.Flame:
		case enchantingStyle.BloodThirsty:
			if(enchant == null)
				enchant = ob.AddComponent<EnchantingControl>();
			enchant.style = type;
			break;
		}
		return enchant;
	}
	public EnchantingBuff AddEnchantingBuff(BaseEnemy ob,enchantingStyle type)
	{
		EnchantingBuff enchantBuff = ob.GetComponent<EnchantingBuff>();
		if (enchantBuff == null)
		{
			switch(type)
			{
			case enchantingStyle.GasBomb:
				enchantBuff = ob.gameObject.AddComponent<EnchantingGasBomb>();
				enchantBuff.enchanting = ReadEnchanting.GetGasBomb(GameData.GetInt(type.ToString())-1);
				break;
			case enchantingStyle.Flame:
				ob.Damage((int)(ob.healthMax*enchanting.damage));
				Debug.Log((int)(ob.healthMax*enchanting.damage));
				break;
			case enchantingStyle.BloodThirsty:
				enchantBuff = ob.gameObject.AddComponent<EnchantingDoubleGold>();
				enchantBuff.enchanting = ReadEnchanting.GetBloodThirsty(GameData.GetInt(type.ToString())-1);
				break;
			}
		}
		return enchantBuff;
	}
}
