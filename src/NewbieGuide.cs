/*
 * Hides the diamond guide if one is assigned; when it is unassigned, nothing happens.
 */
using UnityEngine;

/// <summary>新手引导（挂在 UI 摄像机上）；钻石抽奖开始时关掉抽奖的引导。</summary>
public class NewbieGuide : MonoBehaviour
{
	public GameObject diamondGuide;

	public void CloseDiamond()
	{
		if (diamondGuide != null) {
			diamondGuide.SetActive(false);
		}
	}
}
