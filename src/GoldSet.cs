using UnityEngine;

public class GoldSet : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetNum(int _num)
	{
		// Zero and negatives get no plus sign, so -5 shows -5$.
		if(_num>0)
		{
			guiText.text = "+"+_num.ToString()+"$";
		}else{
			guiText.text = _num.ToString()+"$";
		}
	}
}
