/*
 * Holds a freezing effect for three seconds, then flies each child to the tower, detaches itself
 * and, once the slowest child lands, calls TowerControl.ResetFrozen(5) and destroys itself.
 */
using UnityEngine;

public class BossFrozenSkill : BaseBossSKill {

	protected Transform currentFrozen;
	// Use this for initialization
	void Start () {
		duration = 3.0f;
		currentDuration = 0;
	}
	
	// Update is called once per frame
	void Update () {
		currentDuration += Time.deltaTime;
		if(currentDuration >= duration)
		{
			// A large negative counter keeps this block from running again.
			currentDuration = -9999999f;
			float longestTime = 0;
			for(int i =0;i!=transform.childCount;i++)
			{
				currentFrozen = transform.GetChild(i);
				// Children travel at 10 units per second, so one 25 units away takes 2.5 s.
				float travelTime = Vector3.Distance(currentFrozen.position,TotalManager.instance.towerPosition.position)/10;
				longestTime = Mathf.Max(longestTime,travelTime);
				iTween.MoveTo(currentFrozen.gameObject,iTween.Hash("position",TotalManager.instance.towerPosition.position,
					"time",travelTime,
					"easetype",iTween.EaseType.easeInQuad));
				Destroy(currentFrozen.gameObject,travelTime);
			}
			transform.parent = null;
			Invoke("TriggerFrozenSKill",longestTime);			
		}
	}
	
	void TriggerFrozenSKill()
	{
		TowerControl.ResetFrozen(5);
		Destroy(gameObject);
	}
}
