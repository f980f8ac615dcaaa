using UnityEngine;

/// <summary>
/// 战斗中的提示框：OpenPrompt(n) 显示第 n 个提示（1 = 钻石不足）。
/// </summary>
public class Prompt : MonoBehaviour
{
	public static Prompt instance;

	public GameObject[] prompts;

	void Awake()
	{
		instance = this;
	}

	public void OpenPrompt(int n)
	{
		for (int i = 0; i < prompts.Length; i++) {
			prompts[i].SetActive(i == n);
		}
	}
}
