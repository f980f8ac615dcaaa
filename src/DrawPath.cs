using UnityEngine;

public class DrawPath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnDrawGizmos()
	{
		// Waypoints take their parent PathNode's colour, so they match its drawn line. Otherwise
		// they are drawn red.
		if(transform.parent!=null)
		{
			if(transform.parent.GetComponent<PathNode>()!=null)
			{
				Gizmos.color=transform.parent.GetComponent<PathNode>().color;
			}
			else {
				Gizmos.color=Color.red;
			}
		}
		else {
			Gizmos.color=Color.red;
		}

		Gizmos.DrawWireSphere(transform.position,0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
