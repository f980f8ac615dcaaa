/*
 * While the state is RUN, each frame adds delta time to both timers. Each full interval hits the
 * wall once and resets that timer, and once duration is reached the component removes itself.
 */
using UnityEngine;

/// <summary>
/// 首领技能的伤害：每隔 intervalTime 打城墙 damage，持续 duration 后只移除自己（技能物体由首领重复使用）。
/// </summary>
public class BaseBossSKill : MonoBehaviour {

	public float intervalTime;
	public int damage;
	public float duration;
	public float currentDuration;
	private float currentInterval;

	void Update () {
		if(TotalManager.GAMESTATE != GameState.RUN)
			return;
		currentDuration += Time.deltaTime;
		currentInterval += Time.deltaTime;
		if(currentInterval >= intervalTime)
		{
			currentInterval = 0;
			Defense.instanse.DefenseHit(damage);
		}
		if(currentDuration >= duration)
			Destroy(this);
	}
}
