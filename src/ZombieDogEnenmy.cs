using UnityEngine;

/// <summary>
/// 僵尸狗，移动速度比较快
/// </summary>
[AddComponentMenu("Zombie/Enemy/Zombie Dog")]
public class ZombieDogEnenmy : BaseEnemy
{
	/// <summary>
	/// 初始化动作
	/// </summary>
	void Start ()
	{
        Init();
		// Walks 2.5 times as fast as its normal walk speed.
		animation["walk"].speed = animation["walk"].speed * 2.5f;
	}

    /// <summary>
    /// 死亡后处理
    /// </summary>
    public override void Die()
    {
        doTask(5);
        base.Die();
    }
}
