/*
 * Places a land mine in two steps: a press that hits the detection layer arms placement, and a
 * release over a "Mine"-tagged surface spawns the mine at the hit point. Placing a mine costs 5
 * diamonds and restarts a one-second cooldown, which Update shows by draining the sprite fill. The
 * ground marker obj is visible only while the button is held.
 */
using UnityEngine;

public class CreateLandMine : MonoBehaviour
{
	public GameObject obj;//脚底下所要显示的图片
	public GameObject mine;
	public LayerMask detecLayer;
	public UISprite sprite;

	private bool isReady = false;
	private bool is_hit = false;//判断开关
	private float readyTime;

	void Start()
    {
		// The cooldown also runs at scene start, so the first mine can only be placed one second
		// in.
		readyTime = Time.time + 1;//每场游戏的冷却时间为1秒钟
		if (obj == null)
		{
			obj = GameObject.Find("MineRoad");
		}
		obj.SetActive(false);
	}
	void Update()
	{
		if (!isReady)
		{
			if (Time.time >= readyTime)
			{
				isReady = true;
				sprite.fillAmount = 0;
			}
			else
			{
				// The fill drains by elapsed seconds, so starting from 1 it reaches about 0 when
				// the one-second cooldown ends.
				sprite.fillAmount -= Time.deltaTime;
			}
		}
	}
	void OnPress(bool isPressed)
	{
		Ray ray;
		RaycastHit hit;
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Press and release both need a hit on detecLayer within 100 units, a finished cooldown
		// and at least 5 diamonds; if any is missing, only the marker's visibility changes.
		if (Physics.Raycast(ray, out hit, 100, detecLayer.value) && isReady && GameData.GetInt("diamond") >= 5)
		{
			//第一步点击放放置地雷的图标并且这时候设置为准备打开地雷开关,第二步打开开关，第三步关闭开关
			if (isPressed)//设置准备设置地雷开关状态
			{
				TotalManager.ReleaseSkill(gameObject.transform.parent.name);
				is_hit = true;
			}
			else if (hit.collider.tag == "Mine" && is_hit)
			{
				Instantiate(mine, hit.point, mine.transform.rotation);
				GameData.SetInt("diamond", GameData.GetInt("diamond") - 5);
				ShowNum.Instance.ShowDiamond(GameData.GetInt("diamond"));//显示水晶
				sprite.fillAmount = 1;
				readyTime = Time.time + 1;
				isReady = false;
				is_hit = false;
			}
		}
		obj.SetActive(isPressed);
	}
}
