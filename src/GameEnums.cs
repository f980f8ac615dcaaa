/// <summary>武器类型：TowerControl 按它发射，BaseBullet 对 RANGE 不做穿透处理。</summary>
public enum weaponVariety
{
	POINT = 0,
	CONTINUE = 1,
	RANGE = 2,
	RPG = 3,
	NONE = 4
}

/// <summary>附魔类型，名字同时是 GameData 中附魔等级的键。</summary>
public enum enchantingStyle
{
	NONE = 0,
	GasBomb = 1,
	Flame = 2,
	BloodThirsty = 3
}

/// <summary>bossEvent 数据中每个事件的子节点顺序。</summary>
public enum BossListChildNodes
{
	Starting,
	Type,
	AddblackSkin,
	Amass,
	SwitchCamera,
	EndCondition
}
