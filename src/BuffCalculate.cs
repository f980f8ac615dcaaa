/*
 * Indexes the key table by the enum value; empty keys, and NONE (10) or any value past the table,
 * give 0.
 */
using UnityEngine;

/// <summary>
/// 武器基础攻击以外的属性：按增益种类读存档中的天赋值（ShowRate 读的那几项，其余为 0）。
/// </summary>
public class BuffCalculate
{
	static string[] keys = {"damege_up", "", "dodge_rate", "refelect_rate", "fire_speed", "crit_rate", "stun_rate", "penetrate_rate", "", ""};

	public static float GetBuffAttributes(BuffAdditionType type)
	{
		if ((int)type >= keys.Length || keys[(int)type] == string.Empty)
			return 0f;
		return GameData.GetFloat(keys[(int)type]);
	}
}
