using UnityEngine;

/// <summary>
/// 章节或 boss 前的剧情对话。GameData "NPCDialog" 是逗号分隔的标记，第 level-1 项为 "1" 表示第 level 段对话已显示。
/// Win 在通关一章后、ProduceBoss 在 boss 关开始时排上对话；世界地图里对话自己打开。
/// </summary>
public class NPCDialog : MonoBehaviour
{
	public static NPCDialog instance;
	public static bool isDialog = false;
	public static int level;

	public GameObject guide;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (isDialog) {
			initWorldMap();
		} else {
			gameObject.SetActive(false);
		}
	}

	/// <summary>显示第 level 段对话，并记下它已显示。</summary>
	public void initWorldMap()
	{
		string[] flags = GameData.GetString("NPCDialog").Split(',');
		flags[level - 1] = "1";
		GameData.SetString("NPCDialog", string.Join(",", flags));
	}

	/// <summary>点击关闭对话；boss 关里对话结束后战斗继续。</summary>
	void OnClick()
	{
		isDialog = false;
		gameObject.SetActive(false);
		if (TotalManager.GAMESTATE == GameState.Guide) {
			TotalManager.GAMESTATE = GameState.RUN;
		}
	}
}
