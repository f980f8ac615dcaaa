/*
 * Every half second, after a one-second delay, moves the "deng_1" sprite name along sprite_array
 * and sets the entry it left back to "deng_2". ChangeDeng separately marks the entry at
 * TotalManager.barIndex.
 */
using UnityEngine;

public class DengChange : MonoBehaviour {
	public UISprite[] sprite_array;
	private int now_num;
	private int next_num;
	
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("Conversion", 1, 0.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	private void Conversion()
	{
		// At index 0 the previous entry is the last one; for example, with 5 sprites, index 4 is
		// reset.
		if (now_num == 0)
		{
			next_num = sprite_array.Length - 1;
		}
		sprite_array[now_num].spriteName = "deng_1";
		sprite_array[next_num].spriteName = "deng_2";
		next_num = now_num;
		now_num++;
		if (now_num == sprite_array.Length)
		{
			now_num = 0;
		}
	}

	public void ChangeDeng()
	{
		// The fixed bound of 5 requires sprite_array to hold at least 5 sprites.
		for (int i = 0; i < 5; i++)
		{
			if (TotalManager.barIndex == i)
			{
				sprite_array[i].spriteName = "main_deng1";
			}
			else
			{
				sprite_array[i].spriteName = "main_deng";
			}
		}
	}
}
