/*
 * Keeps one Notice object alive across scene loads: the first instance registers itself, and any
 * later one destroys its own GameObject.
 */
using UnityEngine;

public class Notice : MonoBehaviour {

	private static Notice instance = null;

	void Awake () 
	{
		if (instance != null && instance != this) 
		{
			Destroy (this.gameObject);
		}
		else
		{
			instance = this;
		}

		DontDestroyOnLoad (this.gameObject);
	}

	public static Notice Instance 
	{ 
		get 
		{ 
			return instance; 
		} 
	}

	void Start () 
	{
	}

	void Update () 
	{

	}
}
