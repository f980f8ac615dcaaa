/*
 * Turns a rank value into a level and a progress fraction toward the next level by walking the
 * threshold table upward. The results stay in the two fields until the next call.
 */
using UnityEngine;

/// <summary>
/// 军衔：由军衔值 militaryValue 算出军衔等级（1..11，新玩家为 1）和当前等级的进度。
/// militaryValueMax[n] 是达到等级 n 所需的军衔值；等级 11 为顶级，[12] 只供显示读取。
/// </summary>
public class MilitaryBase
{
	public const int MaxLevel = 11;

	public int militaryLevel;
	public float levelProgress;

	public int[] militaryValueMax = new int[] { 0, 0, 3, 6, 10, 14, 18, 22, 26, 30, 35, 40, 40 };

	public string[] militaryName = new string[] {
		"Rank 0", "Rank 1", "Rank 2", "Rank 3", "Rank 4", "Rank 5",
		"Rank 6", "Rank 7", "Rank 8", "Rank 9", "Rank 10", "Rank 11"
	};

	public string[] militaryIconName = new string[] {
		"military_rank_0", "military_rank_1", "military_rank_2", "military_rank_3",
		"military_rank_4", "military_rank_5", "military_rank_6", "military_rank_7",
		"military_rank_8", "military_rank_9", "military_rank_10", "military_rank_11"
	};

	public void CalProgress(int militaryValue)
	{
		militaryLevel = 0;
		// Example: 12 passes the thresholds 0, 0, 3, 6 and 10 and stops at 14, giving level 4 and
		// progress (12-10)/(14-10) = 0.5; a value of 40 or more reaches level 11 with progress 1.
		while (militaryLevel < MaxLevel && militaryValue >= militaryValueMax[militaryLevel + 1]) {
			militaryLevel++;
		}
		if (militaryLevel == MaxLevel) {
			levelProgress = 1f;
		} else {
			levelProgress = (float)(militaryValue - militaryValueMax[militaryLevel])
				/ (militaryValueMax[militaryLevel + 1] - militaryValueMax[militaryLevel]);
		}
	}
}
