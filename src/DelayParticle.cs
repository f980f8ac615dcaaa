/*
 * Keeps groups of particle emitters silent when the scene starts, then switches each group on
 * after its own delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DelayEmit{	
	public float 			delay			= 0.0f;
	public ParticleEmitter[] emit;									
}
public class DelayParticle : MonoBehaviour {
	public DelayEmit[] controlParticle;
	// Use this for initialization
	void Start () {
		// Each group runs in its own coroutine, so all delays count from Start side by side
		// instead of adding up.
		for(int i=0;i<controlParticle.Length;i++)
		{
			StartCoroutine(DelayEmitter(controlParticle[i].delay,controlParticle[i].emit));
		}
	}

	IEnumerator DelayEmitter(float _delay,ParticleEmitter[] _emit)
	{
		for(int i=0;i<_emit.Length;i++)
		{
			if(_emit[i]!=null)
				_emit[i].emit=false;
		}
		yield return new WaitForSeconds(_delay);
		for(int i=0;i<_emit.Length;i++)
		{
			if(_emit[i]!=null)
				_emit[i].emit=true;
		}							
	}
}
