using UnityEngine;

/// <summary>
/// Damages its enemy by enchanting.damage, truncated to int, every enchanting.interval seconds,
/// starting one interval after Init.
/// </summary>
public class EnchantingGasBomb : EnchantingBuff {
	public float time;
	protected override void Init ()
	{
		time=Time.time+enchanting.interval;
	}
	void Update () {
		if(Time.time >= time)
		{
			enemy.Damage((int)enchanting.damage);
			time=Time.time+enchanting.interval;
		}
	}
}
