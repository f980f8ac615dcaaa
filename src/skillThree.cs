/*
 * Cooldown meter for a button that spawns the Nbomb prefab. While the game state is RUN, each tick
 * drains the fill by 0.01/k. An empty meter enables the click, and the click refills the meter and
 * spawns the bomb. A countdown label shows k3, and a one-time Buffer6 bonus skips part of the
 * wait.
 */
using UnityEngine;

public class skillThree : MonoBehaviour
{
	
	public GameObject Power;
	public GameObject background;
	public GameObject Nbomb_obj;
	public UILabel Nbomb_time;
	public float k;
	public float k3;
	public float skilltime_;
	public static int num_3 = 0;
	int count_3 = 0;
	float curr_k;
	bool isValue;
	UISprite uisprite_power;
	UISprite uisprite_name;
	UISprite uisprite_background;
	void Start ()
	{
		curr_k = 1f;
		// qiuck_equip shortens the 40-second base; for example, 5 gives k = 35, so each tick
		// removes 0.01/35 of the fill.
		k = 40f - GameData.GetFloat ("qiuck_equip");
		k3 = 40f - GameData.GetFloat ("qiuck_equip");
		skilltime_ = 40f - GameData.GetFloat ("qiuck_equip");
		isValue = false;
		num_3 = 0;
		count_3 = 0;
		uisprite_power = Power.GetComponent<UISprite> ();
		uisprite_power.fillAmount = 1f;
		uisprite_name = transform.GetChild (0).GetComponent<UISprite> ();
		uisprite_background = background.GetComponent<UISprite>();
			
		// Each call lowers k3 by 0.01, counting the call as 0.01 seconds.
		InvokeRepeating ("ThreeCDShow", 0f, 0.01f);
	}

	void ThreeCDShow ()
	{
		if (TotalManager.GAMESTATE == GameState.RUN) {
			if (uisprite_background.spriteName != "main_wjs") {
				#region BufferBattle

				// A Buffer6 fraction of 0.25 with k = 40 removes 0.25 of the fill and 10 from k3;
				// clearing both the flag and the value makes it apply once.
				if (BufferBattle.is_OpenBuffer && GameData.GetFloat ("Buffer6") > 0) {
					curr_k -= GameData.GetFloat ("Buffer6");
					k3 -= k * GameData.GetFloat ("Buffer6");
					BufferBattle.is_OpenBuffer = false;
					GameData.SetFloat ("Buffer6", 0);
				}
					
				#endregion

				if (uisprite_power.fillAmount > 0) {
					curr_k -= 0.01f / k;
					uisprite_power.fillAmount = curr_k;
					if (count_3 >= 1) {
						Nbomb_obj.SetActive (true);
						if (k3 > 0.01f) {
							k3 -= 0.01f;
							Nbomb_time.text = k3.ToString ("F1");
						} else {
							k3 = skilltime_;
							Nbomb_obj.SetActive (false);
						}
					}
				}
				if (uisprite_power.fillAmount <= 0) {
					uisprite_power.fillAmount = 0;
					isValue = true;
					Nbomb_obj.SetActive (false);
				}
				// Until the first countdown finishes, k3 runs down whatever the fill is; at 0
				// count_3 is raised and k3 is reloaded, and after that the countdown runs only
				// inside the fill branch.
				if (count_3 < 1) {
					if (k3 > 0) {
						k3 -= 0.01f;
						Nbomb_time.text = k3.ToString ("F1");
					} else {
						count_3++;
						k3 = skilltime_;
						Nbomb_obj.SetActive (false);
					}
				}
			} else {
				Nbomb_obj.SetActive (false);
			}
		}
	}
	
	void OnClick ()
	{
		// isValue is set only by an empty meter; resetting curr_k makes the drain restart from
		// full.
		if (isValue) {
			uisprite_power.fillAmount = 1;
			isValue = false;
			curr_k = 1f;
			Instantiate (Resources.Load ("Prefabs_Avatar/Nbomb"), new Vector3 (0f, 5f, 3f), Quaternion.identity);
		}
	}
}
