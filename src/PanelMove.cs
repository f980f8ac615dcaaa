/*
 * Keeps a horizontally dragged NGUI panel within its six stops and snaps it to the nearest one
 * after release. Each frame it copies the panel's clipRange into the public cliprange, which the
 * Stagehit scripts read. It clamps x to 0..1700*scale and keeps localPosition.x at -x.
 */
using UnityEngine;

public class PanelMove : MonoBehaviour {
	public Vector4 cliprange;
	private UIPanel uipanel;
	private UIDraggablePanel draggablepanel;
	public float scaleX;
	private float scale;
	public Transform trans;
	// Use this for initialization
	void Start () {
		uipanel=gameObject.GetComponent<UIPanel>();
		draggablepanel=gameObject.GetComponent<UIDraggablePanel>();
	}
	
	// Update is called once per frame
	void Update () {
		float localscaleX=trans.localScale.x;
		// The stops are 340*scale apart, so their spacing follows trans's current x scale relative
		// to scaleX.
		scale=localscaleX/scaleX;
		cliprange=uipanel.clipRange;
		//超出范围拉回
		if(cliprange.x<0)
		{
			cliprange.x=0;
			transform.localPosition=new Vector3(-cliprange.x,0,-1);
			uipanel.clipRange=cliprange;
		}
		if(cliprange.x>1700*scale)
		{
			cliprange.x=1700*scale;
			transform.localPosition=new Vector3(-cliprange.x,0,-1);
			uipanel.clipRange=cliprange;
		}
			
		// Snapping runs only when not pressed and when x is not already on a stop, judged by
		// truncated integers.
		if(!draggablepanel.isPressed())
			if(uipanel.clipRange.x>=0)
				if(uipanel.clipRange.x<=1700*scale)
					if((int)cliprange.x!=0&&(int)cliprange.x!=(int)(340*scale)&&(int)cliprange.x!=(int)(680*scale)&&(int)cliprange.x!=(int)(1020*scale)&&(int)cliprange.x!=(int)(1360*scale)&&(int)cliprange.x!=(int)(1700*scale))
						{
							// Worked example with scale 1: x=500 gives i=1 and an offset of 160,
							// which is under half a stop, so the panel slides back to 340. At
							// x=520 it slides on to 680. It moves at 300 units per second and does
							// not overshoot.
							int i=(int)(cliprange.x/(340*scale));
							if(cliprange.x-i*340*scale>=170*scale)
							{
								cliprange.x+=300*Time.deltaTime*scale;
								if(cliprange.x>=(i+1)*340*scale)
									cliprange.x=(i+1)*340*scale;
								transform.localPosition=new Vector3(-cliprange.x,0,-1);
								uipanel.clipRange=cliprange;
							}
							else
							{
								cliprange.x-=300*Time.deltaTime*scale;
								if(cliprange.x<=i*340*scale)
									cliprange.x=i*340*scale;
								transform.localPosition=new Vector3(-cliprange.x,0,-1);
								uipanel.clipRange=cliprange;
							}
						}
	}
}
