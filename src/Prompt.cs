using UnityEngine;

/// <summary>
/// 战斗中的提示框：OpenPrompt(n) 显示第 n 个提示（1 = 钻石不足），几秒后自动关闭。
/// </summary>
public class Prompt : MonoBehaviour
{
	public static Prompt instance;

	public GameObject[] prompts;
	public float showTime = 2f;

	void Awake()
	{
		instance = this;
	}

	public void OpenPrompt(int n)
	{
		for (int i = 0; i < prompts.Length; i++) {
			prompts[i].SetActive(i == n);
		}
		CancelInvoke("ClosePrompt");
		Invoke("ClosePrompt", showTime);
	}

	void ClosePrompt()
	{
		foreach (GameObject prompt in prompts) {
			prompt.SetActive(false);
		}
	}
}
