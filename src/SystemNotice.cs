/*
 * Scrolls a label leftward for fifteen seconds whenever its text is replaced with different
 * content. SetNoticeContent starts the timer, and FixedUpdate moves the label by speed times the
 * fixed step on each physics tick until the timer runs out.
 */
using UnityEngine;

public class SystemNotice : MonoBehaviour {
	private UILabel lable ;
	public float speed = 100f ;
	private float scrollTime = 0f;
	private Transform m_Transform ;
	private float position ;
	private Vector3 oriPos = Vector3.zero ;
	private bool scroll = false ;
	// Use this for initialization
	void Start () {
		lable = GetComponent<UILabel>() ;
		m_Transform = this.transform ;
		oriPos = m_Transform.localPosition ;
	}
	
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate(){
		if(scroll){
			if(scrollTime > 0){
				scrollTime -= Time.fixedDeltaTime ;
				position += speed * Time.fixedDeltaTime ;
				
				// The offset is measured from the starting position; at the default speed of 100
				// the label ends 1500 units left after 15 seconds.
				m_Transform.localPosition = oriPos - new Vector3 (position, 0 , 0) ;
			}
			else {
				// Clearing the offset makes the next scroll start again from oriPos; the label
				// stays where it stopped until then.
				position = 0 ;
				scrollTime = 0 ;
				scroll = false ;
			}
		}
		
	}
	public void SetNoticeContent(string _content){
		// Setting the same text again does not restart the scroll.
		if(lable.text != _content){
			lable.text = _content ;
			scrollTime = 15f ;
			scroll = true ;
		}
	}
}
