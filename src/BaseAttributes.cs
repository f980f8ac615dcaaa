/*
 * Holds one serializable set of unit stats that callers fill through the constructor, zero with
 * Reset and print with ToString.
 */
using System;

/// <summary>
/// 基础属性类
/// </summary>
[System.Serializable]
public class BaseAttributes
{
    public int health;
    public int damage;
    public int defense;
    public float moveSpeed;
    public int gold;

    public BaseAttributes(int h, int da, int de, float sp, int gd) {
        health = h;
        damage = da;
        defense = de;
        moveSpeed = sp;
        gold = gd;
    }

    /// <summary>
    /// Zeroes every stat, including the float moveSpeed, in place.
    /// </summary>
    public void Reset()
    {
        health = 0;
        damage = 0;
        defense = 0;
        moveSpeed = 0f;
        gold = 0;
    }

	/// <summary>
	/// Produces a semicolon-separated line such as
	/// "health:100;damage:5;defense:2;moveSpeed:1.5;gold:0;".
	/// </summary>
	public override string ToString ()
	{
        return "health:" + health.ToString() + ";damage:" + damage.ToString() + ";defense:" + defense.ToString() +
            ";moveSpeed:" + moveSpeed.ToString() + ";gold:" + gold.ToString() + ";";
    }
}
