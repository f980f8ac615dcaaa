/*
 * Cooldown meter for the freeze button, with the same fill, countdown and Buffer6 steps as the
 * bomb meter but a 30-second base. The click spawns the Frozen prefab and calls
 * TotalManager.FrozenZombie, which freezes every enemy and schedules ResetSkill by name after
 * frost_time seconds. Draining pauses while BaseEnemy.isFroze is true, so ResetSkill clearing that
 * flag lets the meter move again.
 */
using UnityEngine;

public class skillTwo : MonoBehaviour
{
	
	public GameObject Power;
	public GameObject background;
	public GameObject Frozenskill_obj;
	public UILabel Frozenskill_time;
	public float k;
	public float k2;
	public float skilltime_;
	public static int num_2 = 0;
	int count_2 = 0;
	float curr_k;
	float point_2 = 0;
	bool isValue;
	UISprite uisprite_power;
	UISprite uisprite_name;
	UISprite uisprite_background;
	void Start ()
	{
		curr_k = 1f;
		// For example, a qiuck_equip value of 5 gives k = 25, so an unbuffed meter empties after
		// 2500 ticks.
		k = 30f - GameData.GetFloat ("qiuck_equip");
		k2 = 30f - GameData.GetFloat ("qiuck_equip");
		skilltime_ = 30f - GameData.GetFloat ("qiuck_equip");
		point_2 = 0;
		isValue = false;
		num_2 = 0;
		count_2 = 0;
		uisprite_power = Power.GetComponent<UISprite> ();
		uisprite_power.fillAmount = 1f;
		uisprite_name = transform.GetChild (0).GetComponent<UISprite> ();
		uisprite_background = background.GetComponent<UISprite>();
		
		InvokeRepeating ("TwoCDShow", 0f, 0.01f);
	}
	
	void TwoCDShow ()
	{
		if (TotalManager.GAMESTATE == GameState.RUN) {
			if (uisprite_background.spriteName != "main_wjs") {
				#region BufferBattle

				if (BufferBattle.is_OpenBuffer && GameData.GetFloat ("Buffer6") > 0) {
					curr_k -= GameData.GetFloat ("Buffer6");
					k2 -= k * GameData.GetFloat ("Buffer6");
				}
				
				#endregion

				if (uisprite_power.fillAmount > 0) {
					point_2 += Time.deltaTime;
					// While enemies are frozen, neither the fill nor the later countdown moves.
					if (!BaseEnemy.isFroze) {
						curr_k -= 0.01f / k;
						uisprite_power.fillAmount = curr_k;
						if (count_2 >= 1) {
							UnityEngine.Debug.Log (k2 + "aaaaaaaaaaa" + uisprite_power.fillAmount);
							Frozenskill_obj.SetActive (true);
							if (k2 > 0.01f) {
								k2 -= 0.01f;
								Frozenskill_time.text = k2.ToString ("F1");
							} else {
								k2 = skilltime_;
								Frozenskill_obj.SetActive (false);
							}
						} 
					}
				}
				// Power's sprite is the same one cached as uisprite_power.
				if (Power.GetComponent<UISprite> ().fillAmount <= 0) {
					uisprite_power.fillAmount = 0;
					isValue = true;
					Frozenskill_obj.SetActive (false);
				}
				if (count_2 < 1) {
					if (k2 > 0) {
						k2 -= 0.01f;
						Frozenskill_time.text = k2.ToString ("F1");
					} else {
						count_2++;
						k2 = skilltime_;
						Frozenskill_obj.SetActive (false);
					}
				}
			} else {
				Frozenskill_obj.SetActive (false);
			}
		}
	}
	
	void OnClick ()
	{
		if (isValue) {
			uisprite_power.fillAmount = 1;
			isValue = false;
			curr_k = 1f;
			point_2 = 0;
			Instantiate (Resources.Load ("Prefabs_Avatar/Frozen"), transform.position, Quaternion.identity);
			// FrozenZombie reads frost_time again itself to time the ResetSkill call.
			TotalManager.instance.FrozenZombie (GameData.GetFloat ("frost_time"));
		}
	}

	/// <summary>
	/// Called by name through Invoke from TotalManager.FrozenZombie.
	/// </summary>
	void ResetSkill () {
		BaseEnemy.isFroze = false;
	}
}
