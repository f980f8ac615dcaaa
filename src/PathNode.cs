/*
 * An edit-mode helper. When trans is unset it collects the children in order plus a repeat of the
 * last child. It draws them as an iTween path gizmo in color unless that color's alpha is zero.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PathNode : MonoBehaviour {	
	public Transform[] trans;
		
	public Color color;
	// Use this for initialization
	
	void Awake()
	{
		if(trans == null)
		{
			trans=new Transform[transform.childCount+1];
			for(int i=0;i!=transform.childCount;i++)
			{
				trans[i]=transform.GetChild(i);
			}
			// Three children A, B, C give trans {A, B, C, C}.
			trans[transform.childCount]=transform.GetChild(transform.childCount-1);
		}
	}
	
	void OnDrawGizmos()
	{
		if(color.a!=0)	//判断颜色没有就不画了
		{
			iTween.DrawPathGizmos(trans,color);
		}
	}
	
	
	
	void Update () {
		
		
	}
}
