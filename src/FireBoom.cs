/*
 * A static count of live fires, shared by every instance: Awake adds one, and OnDestroy takes one
 * off but never below zero.
 */
using UnityEngine;

/// <summary>
/// 火焰技能留下的火（Prefabs_Avatar/Fire）：燃烧期间计数，烧完自毁；fireCount 不为 0 时火技能冷却暂停。
/// </summary>
public class FireBoom : MonoBehaviour {

	public static int fireCount = 0;
	public float burnTime = 5f;

	void Awake () {
		fireCount++;
	}

	void Start () {
		Destroy(gameObject, burnTime);
	}

	void OnDestroy () {
		// 结算或退出时已清零，不再减到负数
		if(fireCount > 0)
			fireCount--;
	}
}
