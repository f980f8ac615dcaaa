/// <summary>
/// 增益的种类，顺序同 ShowRate 的十项；NONE 表示空的增益栏。
/// </summary>
public enum BuffAdditionType
{
	ATTACK = 0,		//攻击加成
	HEALTH = 1,		//血量增加
	DODGE = 2,		//闪避几率
	REFLECT = 3,	//反击几率
	FIRE_SPEED = 4,	//开火速度
	CRIT = 5,		//暴击几率
	STUN = 6,		//击晕几率
	PENETRATE = 7,	//穿透几率
	GOLD = 8,		//金币加成
	COOLDOWN = 9,	//冷却缩减
	NONE = 10,
}
