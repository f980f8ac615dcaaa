/*
 * Carries one enchanting style on a bullet and applies its effect to the enemy the bullet hits.
 * AddEnchanting attaches or reuses the component and sets the style, Start then loads that style's
 * level data from GameData, RandomEnchanting rolls against its rate, and TriggerEnchanting applies
 * the effect once and removes the component.
 */
using UnityEngine;

public class EnchantingControl : MonoBehaviour {

	enchantingStyle style;
	EnchantingSkill enchanting;

	// Use this for initialization
	void Start () {
		switch(style)
		{
		case enchantingStyle.GasBomb:
			// The stored level is 1-based, so a saved level of 1 reads entry 0.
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

	public void RandomEnchanting(GameObject bullet)
	{
		float rate = Random.Range(0.0f,1.0f);
		// enchanting.rate acts as a probability: a rate of 0.3 passes about 30% of rolls. This
		// reads the data Start loaded.
		if(rate < enchanting.rate)
			AddEnchanting(bullet,style);
	}
	public void TriggerEnchanting(BaseEnemy enemy)
	{
		AddEnchantingBuff(enemy,style);
		Destroy(this);
	}
	public static EnchantingControl AddEnchanting(GameObject owner,enchantingStyle type)
	{
		EnchantingControl enchant = owner.GetComponent<EnchantingControl>();
		switch(type)
		{
		// NONE changes nothing and returns whatever component the owner already has, possibly
		// null.
		case enchantingStyle.NONE:
			break;
		case enchantingStyle.GasBomb:
		case enchantingStyle.Flame:
		case enchantingStyle.BloodThirsty:
			if(enchant == null)
				enchant = owner.AddComponent<EnchantingControl>();
			enchant.style = type;
			break;
		}
		return enchant;
	}
	public EnchantingBuff AddEnchantingBuff(BaseEnemy enemy,enchantingStyle type)
	{
		EnchantingBuff enchantBuff = enemy.GetComponent<EnchantingBuff>();
		// An enemy already carrying any EnchantingBuff gets nothing new, so effects do not stack.
		if (enchantBuff == null)
		{
			switch(type)
			{
			case enchantingStyle.GasBomb:
				enchantBuff = enemy.gameObject.AddComponent<EnchantingGasBomb>();
				enchantBuff.enchanting = ReadEnchanting.GetGasBomb(GameData.GetInt(type.ToString())-1);
				break;
			case enchantingStyle.Flame:
				// Flame adds no buff: it deals an immediate share of maximum health, e.g. 200 ×
				// 0.1 = 20 after truncation, and the method returns null.
				enemy.Damage((int)(enemy.healthMax*enchanting.damage));
				Debug.Log((int)(enemy.healthMax*enchanting.damage));
				break;
			case enchantingStyle.BloodThirsty:
				enchantBuff = enemy.gameObject.AddComponent<EnchantingDoubleGold>();
				enchantBuff.enchanting = ReadEnchanting.GetBloodThirsty(GameData.GetInt(type.ToString())-1);
				break;
			}
		}
		return enchantBuff;
	}
}
