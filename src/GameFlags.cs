/// <summary>战斗中的增益是否开启（技能冷却加速、射击不耗金币）。</summary>
public class BufferBattle
{
	/// <summary>
	/// Static flags shared across scenes; each starts false and keeps its value until code changes
	/// it.
	/// </summary>
	public static bool is_OpenBuffer;
}

/// <summary>老虎机是否正在转动。</summary>
public class LottoIn
{
	public static bool isStart_;
}

/// <summary>技能的 GameData 键，顺序与 DataIngame 相同。</summary>
public class SkillManager
{
	/// <summary>
	/// Index i here matches the skill order used elsewhere; each string is a save key.
	/// </summary>
	public static string[] skillname = { "FireBall", "Frost", "Boom" };
}

/// <summary>商店里是否有可领取的军衔奖励。</summary>
public class ShopEventListener
{
	public static bool is_haveMilitary;
}
