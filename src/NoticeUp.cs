/*
 * Shows a notice on its UILabel for four seconds and ignores text equal to the current or previous
 * notice; bk is shown while the label has text.
 */
using UnityEngine;

public class NoticeUp : MonoBehaviour
{
	UILabel lable;
	string preNotice;
	string nowNotice;
	public GameObject bk;

	void Start ()
	{
		instance = this;
		lable = GetComponent<UILabel> ();
	}
	
	void Update ()
	{
		//-If there's something in lable
		bk.SetActive(!(lable.text.Length==0));
		if(stayTime > 0)
		{
			stayTime -= Time.deltaTime;
		}
		else if (isReset)
		{
			isReset = false;
			lable.text = string.Empty;
			// Shifting the expired text into preNotice stops it from being shown again right away.
			preNotice = nowNotice;
			nowNotice = string.Empty;
		}
	}

	public static NoticeUp instance { get; set; }

	public void SetNoticeContent (string _content)
	{
		if (_content != nowNotice && _content != preNotice) {
			isReset = true;
			preNotice = nowNotice;
			nowNotice = _content;
			stayTime = 4f;
			lable.text = nowNotice;
		}
	}
	private bool isReset = false;
	private float stayTime = 0;

	public void NoticeClear ()
	{
		preNotice = string.Empty;
		nowNotice = string.Empty;
		stayTime = 0;
	}
}
