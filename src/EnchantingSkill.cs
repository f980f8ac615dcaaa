/// <summary>
/// 一级附魔的数值：time 持续时间，damage 伤害（火焰为最大血量的比例，嗜血为金币倍数），
/// rate 子弹附魔的概率，interval 毒气伤害的间隔。
/// </summary>
public class EnchantingSkill
{
	public float time;
	public float damage;
	public float rate;
	public float interval;
}
